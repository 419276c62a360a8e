/*
 * Shows a preview picture that is redrawn as the color settings change. The constructor sorts the
 * given bindings by key and type and subscribes to their change events. It also sets
 * IsForcedBlackAndWhite and IsMonoDevice from the color-effects binding. BuildPresentation stores
 * the panel and calls BuildUI, which loads the page background, picks the preview file by device
 * type and draws the first preview. On every redraw the original file is reloaded and run through
 * the image transform utility with a color correction and the color-by-words list. The result
 * replaces the image only when it is not null. The handlers use _image and _previewImages, which
 * BuildUI fills, so they assume BuildUI has already run.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.View;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Image tile that displays a preview of the output as color or B&W based on printing color settings
    /// </summary>
    public class ColorMonoImagePreviewTile : TileBase, IMultiFeatureObserverTile, IActionTaker
    {
        /// <summary>
        /// Raises a change notification when set; nothing in this class assigns it.
        /// </summary>
        private string _featureName;

        private OptionFeatureDataBinding _colorEffectsBinding;
        private OptionFeatureDataBinding _colorCorrectionBinding;
        private ListOfStringsFeatureDataBinding _colorByWordsBinding;

        // gets or sets whether the feature set is forced to black and white (i.e option is selected)
        public bool IsForcedBlackAndWhite { get; set; }

        // gets or sets whether the device is a mono device
        public bool IsMonoDevice { get; set; }

        /// <summary>
        /// The result of the latest transform; it is cleared before each new one.
        /// </summary>
        WriteableBitmap _modifiedDest;

        private VDDialogImagePreviewTemplate _imageControl;
        private Image _image;
        /// <summary>
        /// A control kept off-screen as the source for the transform, separate from the displayed
        /// _image.
        /// </summary>
        private Image _modifiedImgSrc = new Image();
        /// <summary>
        /// Stays at 0, because the preview list holds a single entry.
        /// </summary>
        private int _previewIndex = 0;
        private List<string> _previewImages = new List<string>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bindings">Bindings for the color features</param>
        /// <param name="viewModelServices">Interface to UI services</param>
        public ColorMonoImagePreviewTile(Dictionary<string, DataBindingBase> bindings, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            // Wiring the bindings in the constructor means IsMonoDevice is already known when
            // BuildUI picks the preview file.
            SetUpBindings(bindings);
        }

        /// <summary>
        /// Feature Name 
        /// </summary>
        public string FeatureName
        {
            get
            {
                return _featureName;
            }
            set
            {
                _featureName = value;
                OnPropertyChanged("FeatureName");
            }
        }

        /// <summary>
        /// Gets the Image presentation control
        /// </summary>
        public Image _Image
        {
            get { return _image; }
            private set { _image = value; }
        }

        /// <summary>
        /// Build UI
        /// </summary>
        public void BuildUI()
        {

            _imageControl = new VDDialogImagePreviewTemplate();
            _imageControl.DataContext = this;
            // The fixed page background shown behind the preview.
            _imageControl.Color_Mimic_Bg.Source = new BitmapImage(new System.Uri(ImageData.GetImagePath("Image_Mimic_200x250_Page.png"), System.UriKind.Relative));
            _image = _imageControl.Color_Mimic;
            _panel.Children.Add(_imageControl);
            // The list must be filled before UpdateImage and ApplyColorTransformations read
            // _previewImages[0].
            InitializePreviewImageLists();
            UpdateImage();
            ApplyColorTransformations();
        }

        /// <summary>
        /// Updates the image based on color effects selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ColorEffects_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue")
            {
                // Only a color-effects change alters the forced black-and-white flag. The image is
                // then reloaded and transformed again.
                IsForcedBlackAndWhite = _colorEffectsBinding.CurrentValue == ValueEnum.Color_Effects_BlackandWhite;
                UpdateImage();
                ApplyColorTransformations();
            }
        }

        /// <summary>
        /// Updates the image based on color by words selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ColorByWords_DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue")
            {
                ApplyColorTransformations();
            }
        }

        /// <summary>
        /// Updates the image based on color correction selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Color_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue")
            {
                ApplyColorTransformations();
            }
        }

        private void SetUpBindings(Dictionary<string, DataBindingBase> bindings)
        {
            // Defaults to black-and-white on a mono device. If no "color-effects" binding is
            // given, the mono preview file and black-and-white correction are used.
            IsForcedBlackAndWhite = true;
            IsMonoDevice = true;

            foreach (KeyValuePair<string, DataBindingBase> item in bindings)
            {
                DataBindingBase b = item.Value;

                if (b != null)
                {
                    // Dispatches on the binding's runtime type, then on its key. Null values and
                    // unknown keys are ignored.
                    if (b is ListOfStringsFeatureDataBinding)
                    {
                        ListOfStringsFeatureDataBinding fb = b as ListOfStringsFeatureDataBinding;

                        switch (item.Key)
                        {
                            case "color-by-words":
                                _colorByWordsBinding = fb;
                                _colorByWordsBinding.PropertyChanged += ColorByWords_DataBinding_PropertyChanged;
                                break;
                            default:
                                break;
                        }
                    }
                    else if (b is OptionFeatureDataBinding)
                    {
                        OptionFeatureDataBinding fb = b as OptionFeatureDataBinding;

                        switch (item.Key)
                        {
                            case "color-effects":
                                _colorEffectsBinding = fb;
                                _colorEffectsBinding.PropertyChanged += ColorEffects_PropertyChanged;

                                IsForcedBlackAndWhite = _colorEffectsBinding.CurrentValue == ValueEnum.Color_Effects_BlackandWhite;
                                // The device counts as mono when the binding does not support
                                // Color_Effects_Color.
                                IsMonoDevice = !_colorEffectsBinding.IsValueSupported(ValueEnum.Color_Effects_Color);

                                break;
                            case "color-correction":
                                _colorCorrectionBinding = fb;
                                _colorCorrectionBinding.PropertyChanged += Color_PropertyChanged;
                                break;
                            default:
                                break;
                        }
                    }
                    else if (b is IntegerFeatureDataBinding)
                    {
                        IntegerFeatureDataBinding fb = b as IntegerFeatureDataBinding;
                        // Any integer binding triggers a redraw, whatever its key.
                        fb.PropertyChanged += Color_PropertyChanged;
                    }

                }
            }
        }

        private void UpdateImage()
        {
            string imageFile = ImageData.GetImagePath(GetImageFilename());
            BitmapImage src = new BitmapImage(new System.Uri(imageFile, System.UriKind.Relative));
            _image.Source = src;
        }

        private void ApplyColorTransformations()
        {
            // Stays empty when output is forced to black and white or there is no color-by-words
            // binding, so no words are colored.
            List<string> colorByWords = new List<string>();

            // colors are only applied if the colors effects are not B&W and transformations are supported
            if (_colorByWordsBinding != null && !IsForcedBlackAndWhite)
            {
                colorByWords = _colorByWordsBinding.CurrentValue;
            }

            //overwrite with original image        
            string path = ImageData.GetImagePath(GetImageFilename());
            BitmapImage src = new BitmapImage(new System.Uri(path, System.UriKind.Relative));
            _modifiedImgSrc.Source = src;
            _modifiedDest = null;
            _image.Source = src;

            ValueEnum colorCorrection;

            // Uses the binding's correction unless output is forced to black and white. Otherwise
            // it uses black-and-white correction for a mono or forced device, and Unspecified in
            // any other case. For example, a color device set to color with no correction binding
            // gets Unspecified. Forced black and white gets black-and-white correction even when a
            // correction binding exists.
            if (_colorCorrectionBinding != null && !IsForcedBlackAndWhite)
            {
                colorCorrection = _colorCorrectionBinding.CurrentValue;
            }
            else if (IsMonoDevice || IsForcedBlackAndWhite)
            {
                colorCorrection = ValueEnum.Color_Correction_BlackandWhite;
            }
            else
            {
                colorCorrection = ValueEnum.DeliveryOptions_Unspecified;
            }

            _modifiedDest = _viewModelServices.GetImageTransformUtility().ApplyColorTransformations(_modifiedImgSrc, 
                                                                                                    colorCorrection, 
                                                                                                    0, 0, 0, 0, 0, 0, 
                                                                                                    colorByWords);

            if (_modifiedDest != null)
            {
                _image.Source = _modifiedDest;
            }
        }

        private string GetImageFilename()
        {
            // Reads the single entry at the current index.
            return _previewImages[_previewIndex];
        }

        private void InitializePreviewImageLists()
        {
            // Mono devices get the mono version of the preview picture.
            if (!IsMonoDevice)
            {
                _previewImages.Add("Image_Mimic_181x230_Lyr_Photo_Crayons.png");
            }
            else
            {
                _previewImages.Add("Image_Mimic_181x230_Lyr_Photo_Crayons_Mono.png");
            }
        }

        /// <summary>
        /// Builds the Molecule control and assigns it to Panel
        /// </summary>
        /// <param name="panel"></param>
        public override void BuildPresentation(Panel panel)
        {
            this._panel = panel;

            this.BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
        }

        protected override void ProcessIsEnabledChanged()
        {
        }


        /// <summary>
        /// Should never be called, just returns false
        /// </summary>
        public bool TakeAction(ActionData actionData)
        {
            // Takes no action and reports that nothing was handled.
            return false;
        }
    }
}
