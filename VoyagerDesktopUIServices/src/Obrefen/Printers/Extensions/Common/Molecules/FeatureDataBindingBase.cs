using System;

using CoreInterop;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    /// <summary>
    /// Base of the bindings that hold one typed feature manager and cache its current value: the
    /// manager is looked up under the context-qualified identifier when a context is given; without
    /// a manager the binding keeps its defaults and IsSupported reports false. While active it
    /// listens to the manager (repeated activation subscribes once) and raises "CurrentValue".
    /// </summary>
    public abstract class FeatureDataBindingBase<TManager> : DataBindingBase where TManager : class, IFeatureManager
    {
        protected readonly TManager _featureManager;
        private bool _isActive;

        protected FeatureDataBindingBase(FeatureIdentifierClr oFeatureIdentifierClr, FeatureIdentifierClr oContext, IUIServices uiServices,
            Func<IFeatureManagerProvider, FeatureIdentifierClr, TManager> getFeatureManager)
            : base(oFeatureIdentifierClr, uiServices)
        {
            _featureManager = getFeatureManager(_uiServices.GetFeatureManagerProvider(),
                oContext != null ? new FeatureIdentifierClr(oContext, oFeatureIdentifierClr) : oFeatureIdentifierClr);
        }

        /// <summary>
        /// Refreshes the cached value from the manager.
        /// </summary>
        protected abstract void ReadCurrentValue();

        /// <summary>
        /// Refreshes what else the binding caches, on activation after the value.
        /// </summary>
        protected virtual void ReadCapabilities()
        {
        }

        /// <summary>
        /// Logs the assignment of a value to the feature while the manager takes it.
        /// </summary>
        protected ObrefenExecutionContext SetCurrentValueContext(string sFormat, object value)
        {
            return new ObrefenExecutionContext(
                Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.SetCurrentValue,
                sFormat,
                value,
                _featureManager != null ? _featureManager.GetFeature().DisplayString : "");
        }

        public override string GetCbrMessage()
        {
            return LocalizedInfoButtonMessage(_featureManager.GetCbrMessage());
        }

        public override string GetConfigRestrictionMessage()
        {
            return LocalizedInfoButtonMessage(_featureManager.GetConfigRestrictionMessage());
        }

        private string LocalizedInfoButtonMessage(string message)
        {
            if (message.Length > 0)
            {
                return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(_oFeatureIdentifier, message);
            }
            return message;
        }

        public override void Activate()
        {
            if (_featureManager != null)
            {
                ReadCurrentValue();
                ReadCapabilities();
                if (!_isActive)
                {
                    _featureManager.CurrentValueChanged += _featureManager_CurrentValueChanged;
                    _isActive = true;
                }
                OnPropertyChanged("CurrentValue");
            }
        }

        public override void Deactivate()
        {
            if (_featureManager != null)
            {
                _featureManager.CurrentValueChanged -= _featureManager_CurrentValueChanged;
                _isActive = false;
            }
        }

        private void _featureManager_CurrentValueChanged(object sender, EventArgs e)
        {
            ReadCurrentValue();
            OnPropertyChanged("CurrentValue");
        }

        public override bool IsSupported()
        {
            if (_featureManager == null)
                return false;

            return _featureManager.IsSupported();
        }

        public override bool IsRequired()
        {
            if (_featureManager == null)
                return false;

            return _featureManager.IsRequired();
        }
    }
}
