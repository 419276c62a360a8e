/*
 * Abstract base for a tile that builds its WPF content into a Panel given to BuildPresentation and
 * exposes enabled and hidden flags for binding. Each flag setter stores the new value, calls the
 * subclass hook so it can update its controls, and then raises PropertyChanged. It does all three
 * only when the value actually changes. The constructor stores the view-model services and fills
 * the layout strings from shared constants before any subclass constructor body runs.
 */
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Interfaces;
using System.ComponentModel;

namespace VoyagerDesktopUIServices.View
{
    public abstract class TileBase : INotifyPropertyChanged
    {
        protected bool _isHidden = false;
        protected Panel _panel;
        protected IViewModelServices _viewModelServices;
        private bool _isEnabled = true;

        public TileBase(IViewModelServices viewModelServices)
        {
            _viewModelServices = viewModelServices;
            // Both layout strings start from shared constants, and a subclass can replace them
            // through the protected setters after this constructor returns.
            HorizontalIndent = VDConstants.STANDARD_HORIZONTAL_MARGIN;
            VerticalSpacing = VDConstants.STANDARD_VERTICAL_SPACING;
        }
        public abstract void BuildPresentation(Panel panel);

        //----------------------------------------------------------------------------
        public virtual bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                // Assigning the current value returns here, so neither the hook nor a
                // PropertyChanged event fires when a binding writes back the same value.
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    // The hook runs after the field is updated, so an override that reads
                    // IsEnabled sees the new value, and listeners are notified only after the
                    // controls have been adjusted.
                    ProcessIsEnabledChanged();
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        //----------------------------------------------------------------------------
        public bool IsHidden
        {
            get
            {
                return _isHidden;
            }
            set
            {
                if (_isHidden != value)
                {
                    _isHidden = value;
                    ProcessIsHiddenChanged();
                    OnPropertyChanged("IsHidden");
                }
            }
        }

        public string HorizontalIndent { get; protected set; }
        public string VerticalSpacing { get; protected set; }

        /// <summary>
        /// These defaults are empty, and a subclass overrides Activate and Deactivate only when it
        /// holds something to start or stop.
        /// </summary>
        public virtual void Activate()
        {
        }

        public virtual void Deactivate()
        {
        }

        /// <summary>
        /// A tile whose content can be incomplete (no option chosen, a value out of range)
        /// overrides this; the molecule asks it before OK is allowed.
        /// </summary>
        public virtual bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Called when the supported values of the tile's feature change.
        /// </summary>
        protected virtual void ProcessCapabilitiesChange()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged.Invoke(this, e);
            }
        }

        protected abstract void ProcessIsHiddenChanged();
        protected abstract void ProcessIsEnabledChanged();
    }
}
