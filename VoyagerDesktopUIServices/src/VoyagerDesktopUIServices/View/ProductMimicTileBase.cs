/*
 * Turns an observer molecule's bindings into the state of a product picture tile. The constructor
 * walks the bindings once and keeps each one whose id it knows in a field. Changes of the four
 * image-name bindings call the abstract UpdateImagesAsync, and changes of the IP address binding
 * call the overridable DataBinding_IPAddressChanged. BuildPresentation stores the panel and then
 * calls the subclass's BuildUI, which must set _base_image before any redraw can happen.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Base of the product mimic tiles: picks the mimic bindings out of the observer molecule's
    /// bindings by id ("product-mimic", "product-mimic-overlay", "tray-overlay", "output-overlay",
    /// "product-ip-address", "print-permissions") and redraws the images when a name changes. The
    /// subclass names the four image controls and loads the pictures.
    /// </summary>
    public abstract class ProductMimicTileBase : TileBase, IMultiFeatureObserverTile, IProductMimicTile
    {
        protected ObserverMoleculeData _data;
        protected Image _base_image;
        protected Image _image_overlay;
        protected Image _trayImage;
        protected Image _outputBinImage;

        protected StringFeatureDataBinding _productMimicNameBinding;
        protected StringFeatureDataBinding _productMimicOverlayNameBinding;
        protected StringFeatureDataBinding _trayOverlayNameBinding;
        protected StringFeatureDataBinding _outputBinOverlayNameBinding;
        protected StringFeatureDataBinding _productIPAddressBinding;
        protected DataBindingBase _printPermissionsBinding;

        private string _printPermissionsTooltipMessage;

        public ProductMimicTileBase(ObserverMoleculeData data, Dictionary<string, DataBindingBase> bindings, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;

            if (data.VerticalSpacing != null)
            {
                VerticalSpacing = data.VerticalSpacing;
            }

            // Unknown ids are skipped.
            foreach (KeyValuePair<string, DataBindingBase> binding in bindings)
            {
                switch (binding.Key)
                {
                    // The four image-name cases end with break, which reaches the subscription
                    // after the switch; the other cases use continue, so they never trigger an
                    // image redraw.
                    case "product-mimic":
                        // A binding that is not a StringFeatureDataBinding leaves this field null,
                        // but the subscription below uses binding.Value, so its changes still
                        // redraw.
                        _productMimicNameBinding = binding.Value as StringFeatureDataBinding;
                        break;
                    case "product-mimic-overlay":
                        _productMimicOverlayNameBinding = binding.Value as StringFeatureDataBinding;
                        break;
                    case "tray-overlay":
                        _trayOverlayNameBinding = binding.Value as StringFeatureDataBinding;
                        break;
                    case "output-overlay":
                        _outputBinOverlayNameBinding = binding.Value as StringFeatureDataBinding;
                        break;
                    case "product-ip-address":
                        _productIPAddressBinding = binding.Value as StringFeatureDataBinding;
                        // The IP address handler is attached only when the cast succeeds.
                        if (_productIPAddressBinding != null)
                        {
                            _productIPAddressBinding.PropertyChanged += DataBinding_IPAddressChanged;
                        }
                        continue;
                    case "print-permissions":
                        // Kept as the base binding type with no handler attached; its changes
                        // trigger nothing here.
                        _printPermissionsBinding = binding.Value;
                        continue;
                    default:
                        continue;
                }

                binding.Value.PropertyChanged += DataBinding_ImageNameChanged;
            }
        }

        /// <summary>
        /// The message of the restriction marker drawn over the mimic.
        /// </summary>
        public string PrintPermissionsTooltipMessage
        {
            get { return _printPermissionsTooltipMessage; }
            protected set
            {
                // Raising the event only on a real change avoids needless refreshes of anything
                // bound to the message.
                if (_printPermissionsTooltipMessage != value)
                {
                    _printPermissionsTooltipMessage = value;
                    OnPropertyChanged("PrintPermissionsTooltipMessage");
                }
            }
        }

        public abstract void BuildUI();

        protected abstract void UpdateImagesAsync();

        /// <summary>
        /// Does nothing here; a subclass overrides it to react to a new address.
        /// </summary>
        public virtual void DataBinding_IPAddressChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Only changes of CurrentValue count; other property notifications are ignored.
        /// </summary>
        private void DataBinding_ImageNameChanged(object sender, PropertyChangedEventArgs e)
        {
            // Before BuildUI there are no image controls to draw into.
            if (e.PropertyName == "CurrentValue" && _base_image != null)
            {
                UpdateImagesAsync();
            }
        }

        public override void BuildPresentation(Panel panel)
        {
            // The panel is stored before BuildUI runs, so BuildUI can use it.
            _panel = panel;
            BuildUI();
        }

        /// <summary>
        /// An enabled-state change has no effect on this tile.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {
        }
    }
}
