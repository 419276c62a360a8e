/*
 * Shows one picture for the current value of the "covers" binding. The constructor looks the
 * binding up and subscribes when it is an option binding; BuildUI adds the template and draws, and
 * each later current-value change redraws. Values other than the four cover choices, or no usable
 * binding, clear the picture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.View.Templates;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The picture of the chosen covers (front, back, or both, the same or different), following
    /// the "covers" binding; with no covers it shows nothing.
    /// </summary>
    class CoversImageTile : TileBase, IMultiFeatureObserverTile
    {
        private OptionFeatureDataBinding _coversBinding;
        private VDLayoutImageTemplate _control;

        public CoversImageTile(Dictionary<string, DataBindingBase> bindings, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            DataBindingBase binding;
            if (bindings.TryGetValue("covers", out binding))
            {
                // A binding under "covers" of another type gives null here, and the tile then
                // never redraws after BuildUI.
                _coversBinding = binding as OptionFeatureDataBinding;
            }

            if (_coversBinding != null)
            {
                _coversBinding.PropertyChanged += DataBinding_PropertyChanged;
            }
        }

        public void BuildUI()
        {
            _control = new VDLayoutImageTemplate();
            _control.DataContext = this;
            _panel.Children.Add(_control);
            UpdateImage();
        }

        private void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CurrentValue changes redraw, and only once the template exists.
            if (e.PropertyName == "CurrentValue" && _control != null)
            {
                UpdateImage();
            }
        }

        private void UpdateImage()
        {
            string filename = GetImageFilename();
            // A null filename sets the source to null, so a previous picture does not linger.
            _control.Layout_Image.Source = filename == null ? null : new BitmapImage(new Uri(ImageData.GetImagePath(filename), UriKind.Relative));
        }

        private string GetImageFilename()
        {
            // With no binding the switch sees INVALID, which falls to the default and yields no
            // picture.
            switch (_coversBinding != null ? _coversBinding.CurrentValue : ValueEnum.INVALID)
            {
                // Each of the four cover values maps to its own picture; for example, front only
                // gives the CoversF picture.
                case ValueEnum.COVERS_FRONT_ONLY:
                    return "SpecialPages_256_CoversF.png";
                case ValueEnum.COVERS_BACK_ONLY:
                    return "SpecialPages_256_CoversB.png";
                case ValueEnum.COVERS_FRONT_AND_BACK_DIFFERENT:
                    return "SpecialPages_256_CoversFBD.png";
                case ValueEnum.COVERS_FRONT_AND_BACK_SAME:
                    return "SpecialPages_256_CoversFBS.png";
                default:
                    return null;
            }
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (_control != null)
            {
                _control.Visibility = IsHidden ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// The picture does not change with the enabled state.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {
        }
    }
}
