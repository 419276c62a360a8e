/*
 * Draws a sample picture of the current color settings. The constructor sorts the given bindings
 * by key into the effects, correction and color-by-words bindings and subscribes to all of them;
 * BuildUI sets up the template and the previous and next buttons, then draws. Each redraw loads
 * the picture, shows it, and replaces it with the result of the image transform utility when that
 * result is not null.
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
    /// Preview of the color settings on sample pictures: the picture is redrawn with the color
    /// correction and color-by-words of the "color-correction" and "color-by-words" bindings, in
    /// black and white when "color-effects" forces it or the device has no color. The previous
    /// and next buttons step through the sample pictures.
    /// </summary>
    class ColorImageTile : TileBase, IMultiFeatureObserverTile
    {
        /// <summary>
        /// Stepping wraps around this list; with its single entry the step buttons are disabled.
        /// </summary>
        private static readonly string[] PreviewImages = { "Image_Mimic_181x230_Lyr_Photo_Crayons.png" };
        private const string MonoPreviewImage = "Image_Mimic_181x230_Lyr_Photo_Crayons_Mono.png";

        private OptionFeatureDataBinding _colorEffectsBinding;
        private OptionFeatureDataBinding _colorCorrectionBinding;
        private ListOfStringsFeatureDataBinding _colorByWordsBinding;
        private VDColorImageTemplate _control;
        private int _previewIndex;

        public ColorImageTile(Dictionary<string, DataBindingBase> bindings, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            foreach (KeyValuePair<string, DataBindingBase> binding in bindings)
            {
                switch (binding.Key)
                {
                    case "color-effects":
                        // A binding of another type under one of these keys leaves the field null,
                        // which the readers below treat as an absent binding.
                        _colorEffectsBinding = binding.Value as OptionFeatureDataBinding;
                        break;
                    case "color-correction":
                        _colorCorrectionBinding = binding.Value as OptionFeatureDataBinding;
                        break;
                    case "color-by-words":
                        _colorByWordsBinding = binding.Value as ListOfStringsFeatureDataBinding;
                        break;
                }

                // Any observed change, integer adjustments included, redraws the preview.
                binding.Value.PropertyChanged += DataBinding_PropertyChanged;
            }
        }

        private bool IsBlackAndWhite
        {
            get
            {
                // A missing effects binding counts as black and white, so the mono picture and the
                // black and white correction are used unless color is known to be available.
                return _colorEffectsBinding == null
                    || _colorEffectsBinding.CurrentValue == ValueEnum.Color_Effects_BlackandWhite
                    || !_colorEffectsBinding.IsValueSupported(ValueEnum.Color_Effects_Color);
            }
        }

        public void BuildUI()
        {
            _control = new VDColorImageTemplate();
            _control.DataContext = this;
            _control.Color_Mimic_Bg.Source = new BitmapImage(new Uri(ImageData.GetImagePath("Image_Mimic_200x250_Page.png"), UriKind.Relative));
            _control.FeatureName.Visibility = Visibility.Collapsed;
            _control.PreviewButtonContainer.Visibility = Visibility.Collapsed;
            _control.PreviousImageButton.Click += (sender, e) => StepPreview(-1);
            _control.NextImageButton.Click += (sender, e) => StepPreview(1);
            // Both buttons share one enabled state, set once here, since the list is fixed.
            _control.PreviousImageButton.IsEnabled = _control.NextImageButton.IsEnabled = PreviewImages.Length > 1;

            _panel.Children.Add(_control);
            UpdateImage();
        }

        private void StepPreview(int step)
        {
            // Adding the length first keeps the remainder non-negative: with three pictures, index
            // 0 and step -1 give (0 - 1 + 3) % 3 = 2; with the single listed picture every step
            // gives 0.
            _previewIndex = (_previewIndex + step + PreviewImages.Length) % PreviewImages.Length;
            UpdateImage();
        }

        private void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue" && _control != null)
            {
                UpdateImage();
            }
        }

        private void UpdateImage()
        {
            // In black and white the mono picture is used whatever the preview index.
            string filename = IsBlackAndWhite ? MonoPreviewImage : PreviewImages[_previewIndex];
            BitmapImage source = new BitmapImage(new Uri(ImageData.GetImagePath(filename), UriKind.Relative));
            // The untransformed picture is shown first and stays if the transform returns null.
            _control.Color_Mimic.Source = source;

            // Black and white forces the black and white correction and an empty word list;
            // otherwise a missing correction binding falls back to the ValueEnum given here and a
            // missing word binding to an empty list.
            ValueEnum colorCorrection = IsBlackAndWhite ? ValueEnum.Color_Correction_BlackandWhite
                : _colorCorrectionBinding != null ? _colorCorrectionBinding.CurrentValue : ValueEnum.DeliveryOptions_Unspecified;
            List<string> colorByWords = _colorByWordsBinding != null && !IsBlackAndWhite ? _colorByWordsBinding.CurrentValue : new List<string>();

            // The six zeros are passed as given; only the correction and the word list come from
            // the bindings.
            WriteableBitmap transformed = _viewModelServices.GetImageTransformUtility().ApplyColorTransformations(
                new Image { Source = source }, colorCorrection, 0, 0, 0, 0, 0, 0, colorByWords);
            if (transformed != null)
            {
                _control.Color_Mimic.Source = transformed;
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
        /// Nothing in this tile reacts to the enabled state.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {
        }
    }
}
