using System;
using System.ComponentModel;

using CoreInterop;
using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    /// <summary>
    /// Base of the feature data bindings: one binding ties one feature of the model to a tile.
    /// Subclasses keep the typed feature manager, cache its value while active and raise
    /// PropertyChanged when the model changes. Disposing a binding deactivates it, so it stops
    /// listening to its feature manager.
    /// </summary>
    public abstract class DataBindingBase : INotifyPropertyChanged, IDisposable
    {
        protected FeatureIdentifierClr _oFeatureIdentifier;
        protected IUIServices _uiServices;
        private bool _disposed;

        protected DataBindingBase(FeatureIdentifierClr oFeatureIdentifierClr, IUIServices uiServices)
        {
            _oFeatureIdentifier = oFeatureIdentifierClr;
            _uiServices = uiServices;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Leaf feature of the bound identifier.
        /// </summary>
        public FeatureEnum FeatureEnum
        {
            get { return _oFeatureIdentifier.GetLeafFeatureEnumClr(); }
        }

        public FeatureIdentifierClr GetFeatureIdentifierClr()
        {
            return _oFeatureIdentifier;
        }

        public abstract void Activate();

        public abstract void Deactivate();

        public abstract bool IsSupported();

        /// <summary>
        /// Bindings whose feature cannot be required answer false.
        /// </summary>
        public virtual bool IsRequired()
        {
            return false;
        }

        public abstract string GetCbrMessage();

        public abstract string GetConfigRestrictionMessage();

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                if (IsSupported())
                {
                    Deactivate();
                }
            }
        }
    }
}
