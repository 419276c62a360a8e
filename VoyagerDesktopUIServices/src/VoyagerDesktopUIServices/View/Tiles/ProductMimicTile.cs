/*
 * Builds and refreshes a printer picture tile made of four stacked images: a base, an overlay, a
 * tray layer and an output-bin layer. BuildUI creates the template, takes its image elements into
 * the base class fields, loads every layer and applies the print-restriction state. After that the
 * tile subscribes to device status changes, so each change re-runs the restriction check that
 * shows the info icon and sets its tooltip text. Binding callbacks refresh the address tooltips
 * and the shown or hidden state of the tile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.View.Templates;
using Obrefen.Printers.Extensions.Common.ViewModel;

namespace VoyagerDesktopUIServices.View.Tiles
{
    class ProductMimicTile : ProductMimicTileBase
    {
        /// <summary>
        /// Stays null until BuildUI runs, so the restriction and hidden-state methods rely on
        /// BuildUI having been called first.
        /// </summary>
        private VDPrinterMimicTemplate _imageControl = null;

        public System.Windows.Visibility BrandingVisibility { get; protected set; }
        public System.Windows.Visibility HeaderVisibility { get; protected set; }

        public ProductMimicTile(ObserverMoleculeData data, Dictionary<string, DataBindingBase> bindings, IViewModelServices viewModelServices)
            : base(data, bindings, viewModelServices)
        {
            // The two values are always opposite: with HideBranding set, the branding collapses
            // and the header shows; otherwise the branding shows and the header collapses.
            BrandingVisibility = data.HideBranding ? Visibility.Collapsed : Visibility.Visible;
            HeaderVisibility = data.HideBranding ? Visibility.Visible : Visibility.Collapsed;
        }

        public override void BuildUI()
        {
            _imageControl = new VDPrinterMimicTemplate();
            // Bindings inside the template resolve against this tile.
            _imageControl.DataContext = this;
            // The image fields must be set before the two calls below, because the loader writes
            // to their sources and the restriction check may reset their opacity.
            _base_image = _imageControl.Printer_Mimic;
            _image_overlay = _imageControl.Printer_Overlay_Mimic;
            _trayImage = _imageControl.Printer_Tray_Mimic;
            _outputBinImage = _imageControl.Printer_Output_Bin_Mimic;
            _panel.Children.Add(_imageControl);
            UpdateCbrInfoButton();
            UpdateImagesAsync();

            // Without a bidi utility, the tile keeps whatever restriction state
            // UpdateCbrInfoButton set once above and is never refreshed.
            if (this._viewModelServices.GetBidiUtility() != null)
            {
                this._viewModelServices.GetBidiUtility().DeviceStatusDataChanged += BidiDataChanged;
            }
        }

        public override void DataBinding_IPAddressChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A null or empty address removes both tooltips; any other value gives each image its
            // own TextBlock showing the address.
            if (_productIPAddressBinding.CurrentValue != null && _productIPAddressBinding.CurrentValue.Length > 0)
            {
                _base_image.ToolTip = new TextBlock { Text = _productIPAddressBinding.CurrentValue };
                _image_overlay.ToolTip = new TextBlock { Text = _productIPAddressBinding.CurrentValue };
            }
            else
            {
                _base_image.ToolTip = null;
                _image_overlay.ToolTip = null;
            }

        }

        /// <summary>
        /// Each layer is read and decoded on the calling thread. OnLoad caching reads the whole
        /// image during creation, which is why the stream can be closed right afterwards.
        /// </summary>
        protected override void UpdateImagesAsync()
        {
            if (_productMimicNameBinding != null)
            {
                Stream streamBase = _viewModelServices.GetProductMimicUtility().GetBaseMimicStream(_productMimicNameBinding.CurrentValue);
                // A missing base image only raises a debug assertion and keeps the previous
                // source, unlike the other layers, which are cleared.
                if (streamBase != null)
                {
                    _base_image.Source = BitmapFrame.Create(streamBase, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                    streamBase.Close();
                }
                else
                {
                    ObrefenDebug.Assert(false, "Unable to find base mimic image: " + _productMimicNameBinding.CurrentValue);
                }
            }

            if (_productMimicOverlayNameBinding != null)
            {
                // An empty overlay name, or a name with no stream behind it, clears the layer, so
                // a stale overlay is not left over from an earlier product state.
                if (_productMimicOverlayNameBinding.CurrentValue.Length > 0)
                {
                    Stream streamOverlay = _viewModelServices.GetProductMimicUtility().GetBaseMimicStream(_productMimicOverlayNameBinding.CurrentValue);
                    if (streamOverlay != null)
                    {
                        _image_overlay.Source = BitmapFrame.Create(streamOverlay, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                        streamOverlay.Close();
                    }
                    else
                    {
                        _image_overlay.Source = null;
                    }
                }
                else
                {
                    _image_overlay.Source = null;
                }
            }

            // The tray and output-bin layers follow the same rule: a present name loads its
            // stream, and an empty name or missing stream clears the image.
            if (_trayOverlayNameBinding != null)
            {
                if (_trayOverlayNameBinding.CurrentValue.Length > 0)
                {
                    Stream streamTrayOverlay = _viewModelServices.GetProductMimicUtility().GetTrayOverlayStream(_trayOverlayNameBinding.CurrentValue);
                    if (streamTrayOverlay != null)
                    {
                        _trayImage.Source = BitmapFrame.Create(streamTrayOverlay, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                        streamTrayOverlay.Close();
                    }
                    else if (streamTrayOverlay == null)
                    {
                        _trayImage.Source = null;
                    }
                }
                else
                {
                    _trayImage.Source = null;
                }
            }

            if (_outputBinOverlayNameBinding != null)
            {
                if (_outputBinOverlayNameBinding.CurrentValue.Length > 0)
                {
                    Stream streamOutputBinOverlay = _viewModelServices.GetProductMimicUtility().GetOutputBinOverlayStream(_outputBinOverlayNameBinding.CurrentValue);
                    if (streamOutputBinOverlay != null)
                    {
                        _outputBinImage.Source = BitmapFrame.Create(streamOutputBinOverlay, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                        streamOutputBinOverlay.Close();
                    }
                    else if (streamOutputBinOverlay == null)
                    {
                        _outputBinImage.Source = null;
                    }
                }
                else
                {
                    _outputBinImage.Source = null;
                }
            }
        }

        private void UpdateCbrInfoButton()
        {
            bool cbrEnabled = false;
            // With no bidi utility the printer is treated as available, so the info icon stays
            // collapsed.
            BidiUtility bidiUtility = this._viewModelServices.GetBidiUtility();

            if (bidiUtility != null)
            {
                cbrEnabled = bidiUtility.PrintRestriction != BidiUtility.PrintingRestrictionStatus.AVAILABLE;
            }

            // Any status other than AVAILABLE shows the info icon and dims the printer images
            // through the template.
            if (cbrEnabled)
            {
                _imageControl.GetCbrInfoButtonImage().MouseUp += new MouseButtonEventHandler(OnInfoButtonClick);
                _imageControl.GetCbrInfoButtonImage().Visibility = Visibility.Visible;
                _imageControl.DisablePrinterMimicImages();

                // For PRINTING, the binding's message is preferred and the fallback joins two
                // resources with a space. The two tray and job-type statuses use fixed texts. Any
                // other status leaves the previous tooltip text unchanged.
                switch (bidiUtility.PrintRestriction)
                {
                    case BidiUtility.PrintingRestrictionStatus.PRINTING:
                        if (_printPermissionsBinding != null)
                        {
                            PrintPermissionsTooltipMessage = this._printPermissionsBinding.GetCbrMessage();
                        }
                        else
                        {
                            PrintPermissionsTooltipMessage = VoyagerDesktopUIServices.TextResources.TextResources.IDS_PERMISSIONS_REQUIRED
                                + " " + VoyagerDesktopUIServices.TextResources.TextResources.IDS_PRINTING;
                        }
                        break;
                    case BidiUtility.PrintingRestrictionStatus.NO_AVAILABLE_JOB_TYPES:
                        PrintPermissionsTooltipMessage = VoyagerDesktopUIServices.TextResources.TextResources.IDS_RESTRICTED_FOR_JOB_TYPES;
                        break;
                    case BidiUtility.PrintingRestrictionStatus.NO_AVAILABLE_TRAYS:
                        PrintPermissionsTooltipMessage = VoyagerDesktopUIServices.TextResources.TextResources.IDS_RESTRICTED_FOR_TRAYS;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                _imageControl.GetCbrInfoButtonImage().Visibility = Visibility.Collapsed;
                // Available again: the printer pictures take back the full opacity that
                // DisablePrinterMimicImages halved.
                _base_image.Opacity = _image_overlay.Opacity = _trayImage.Opacity = _outputBinImage.Opacity = 1.0;
            }
        }

        /// <summary>
        /// Subscribed in BuildUI, so every device status change re-evaluates the restriction state.
        /// </summary>
        private void BidiDataChanged(object sender, EventArgs e)
        {
            UpdateCbrInfoButton();
        }

        private void OnInfoButtonClick(object sender, MouseButtonEventArgs e)
        {
        }

        protected override void ProcessIsHiddenChanged()
        {
            // Collapsed rather than Hidden, so a hidden tile takes no layout space.
            if (IsHidden)
            {
                _imageControl.Visibility = Visibility.Collapsed;
            }
            else
            {
                _imageControl.Visibility = Visibility.Visible;
            }
        }
    }
}
