/*
 * Shows a layered preview image for a Z-fold half-sheet and keeps it in step with three option
 * bindings. The constructor picks those bindings out of a dictionary by key and subscribes to
 * their change events. BuildPresentation stores the panel and calls BuildUI, which adds a
 * multi-layer image template whose data context is this tile and then runs UpdateImages. Any later
 * CurrentValue change on a subscribed binding runs UpdateImages again. UpdateImages chooses a base
 * image and up to two overlay files, loads each one as a BitmapImage and assigns it to an image
 * property, and the template binds to those properties and their visibility flags.
 * BuildPresentation must run before ProcessIsHiddenChanged, because only BuildUI creates the
 * control that the hidden-state code changes.
 */
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;
using VoyagerDesktopUIServices.View.Templates;
using Obrefen.Printers.Extensions.Common.Molecules;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Preview for a Z-fold half-sheet: a base image picked by binding edge and media size, plus
    /// overlays for fold orientation and job orientation.
    /// </summary>
    class ZFoldHalfSheetMimicTile : TileBase, IMultiFeatureObserverTile
    {
        /// <summary>
        /// Bindings must be set up before BuildUI, which reads the finishing fold binding.
        /// </summary>
        public ZFoldHalfSheetMimicTile(Dictionary<string, DataBindingBase> bindings, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _viewModelServices = viewModelServices;
            // Subscriptions start here, before BuildUI. A CurrentValue change that arrives in
            // between still runs UpdateImages, which only sets this tile's properties and so does
            // not need the template or the panel yet.
            SetUpBindings(bindings);

        }

        #region IImageTile Members

        private BitmapImage _baseImage;
        /// <summary>
        /// BitmapImage compares by reference and UpdateImages always creates a new instance. Each
        /// update therefore raises the change, even when the same file is picked again.
        /// </summary>
        public BitmapImage BaseImage
        {
            get
            {
                return _baseImage;
            }
            protected set
            {
                if (_baseImage != value)
                {
                    _baseImage = value;
                    OnPropertyChanged("BaseImage");
                }
            }
        }

        /// <summary>
        /// Keeps its default value, Visibility.Visible, which is the enum's zero value;
        /// UpdateImages never changes it, so the base layer is always shown.
        /// </summary>
        Visibility _baseImageVisibility;
        public Visibility BaseImageVisibility
        {
            get
            {
                return _baseImageVisibility;
            }

            set
            {
                if (_baseImageVisibility != value)
                {
                    _baseImageVisibility = value;
                    OnPropertyChanged("BaseImageVisibility");
                }
            }
        }


        private BitmapImage _overlayImage1;
        public BitmapImage OverlayImage1
        {
            get
            {
                return _overlayImage1;
            }
            protected set
            {
                if (_overlayImage1 != value)
                {
                    _overlayImage1 = value;
                    OnPropertyChanged("OverlayImage1");
                }
            }
        }

        /// <summary>
        /// Starts collapsed, and UpdateImages collapses it again on every pass.
        /// </summary>
        private Visibility _overlayImage1Visibility = Visibility.Collapsed;
        public Visibility OverlayImage1Visibility
        {
            get
            {
                return _overlayImage1Visibility;
            }

            set
            {
                if (_overlayImage1Visibility != value)
                {
                    _overlayImage1Visibility = value;
                    OnPropertyChanged("OverlayImage1Visibility");
                }
            }
        }

        private BitmapImage _overlayImage2;
        public BitmapImage OverlayImage2
        {
            get
            {
                return _overlayImage2;
            }
            protected set
            {
                if (_overlayImage2 != value)
                {
                    _overlayImage2 = value;
                    OnPropertyChanged("OverlayImage2");
                }
            }
        }

        /// <summary>
        /// Starts collapsed, and UpdateImages collapses it again on every pass.
        /// </summary>
        private Visibility _overlayImage2Visibility = Visibility.Collapsed;
        public Visibility OverlayImage2Visibility
        {
            get
            {
                return _overlayImage2Visibility;
            }

            set
            {
                if (_overlayImage2Visibility != value)
                {
                    _overlayImage2Visibility = value;
                    OnPropertyChanged("OverlayImage2Visibility");
                }
            }
        }

        private BitmapImage _overlayImage3;
        public BitmapImage OverlayImage3
        {
            get
            {
                return _overlayImage3;
            }
            protected set
            {
                if (_overlayImage3 != value)
                {
                    _overlayImage3 = value;
                    OnPropertyChanged("OverlayImage3");
                }
            }
        }

        /// <summary>
        /// Starts collapsed; UpdateImages makes it visible only when it has chosen a
        /// fold-orientation overlay name.
        /// </summary>
        private Visibility _overlayImage3Visibility = Visibility.Collapsed;
        public Visibility OverlayImage3Visibility
        {
            get
            {
                return _overlayImage3Visibility;
            }

            set
            {
                if (_overlayImage3Visibility != value)
                {
                    _overlayImage3Visibility = value;
                    OnPropertyChanged("OverlayImage3Visibility");
                }
            }
        }

        private BitmapImage _overlayImage4;
        public BitmapImage OverlayImage4
        {
            get
            {
                return _overlayImage4;
            }
            protected set
            {
                if (_overlayImage4 != value)
                {
                    _overlayImage4 = value;
                    OnPropertyChanged("OverlayImage4");
                }
            }
        }

        /// <summary>
        /// Starts collapsed; UpdateImages makes it visible only when GetJobOrientationOverlayImage
        /// returns a name that is not empty.
        /// </summary>
        private Visibility _overlayImage4Visibility = Visibility.Collapsed;
        public Visibility OverlayImage4Visibility
        {
            get
            {
                return _overlayImage4Visibility;
            }

            set
            {
                if (_overlayImage4Visibility != value)
                {
                    _overlayImage4Visibility = value;
                    OnPropertyChanged("OverlayImage4Visibility");
                }
            }
        }

        /// <summary>
        /// Any of these stays null when its key is missing from the constructor's dictionary.
        /// UpdateImages checks the last two for null before reading them, but reads the first one
        /// directly.
        /// </summary>
        OptionFeatureDataBinding _finishingFoldDataBinding;
        OptionFeatureDataBinding _zFoldHalfsheetOrientationDataBinding;
        OptionFeatureDataBinding _jobOrientationDataBinding;

        /// <summary>
        /// Created only in BuildUI; ProcessIsHiddenChanged reads it without a null check.
        /// </summary>
        VDMultiLayerImageTemplate _imageControl;
        
        public void BuildUI()
        {
            // The template binds to this tile's image and visibility properties through the data
            // context. UpdateImages runs last to give those properties their first values for the
            // current settings.
            _imageControl = new VDMultiLayerImageTemplate();
            _imageControl.DataContext = this;

            _panel.Children.Add(_imageControl);

            UpdateImages();
        }

        #endregion

        #region IMultiFeatureObserverTile Members

        /// <summary>
        /// All three bindings share this handler and the sender is not checked, so a change on any
        /// one of them rebuilds every layer. Changes to other property names are ignored.
        /// </summary>
        public void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue")
            {
                UpdateImages();
            }
        }


        #endregion

        /// <summary>
        /// Only option bindings with these three keys are kept; any other key or binding type is
        /// ignored, and a missing key leaves its field null.
        /// </summary>
        private void SetUpBindings(Dictionary<string, DataBindingBase> bindings)
        {
            // Keys must match exactly, including case; unmatched keys are skipped without notice.
            foreach (KeyValuePair<string, DataBindingBase> binding in bindings)
            {
                // A binding of any other type turns into null here and is skipped, even when its
                // key matches.
                OptionFeatureDataBinding optionDataBinding = binding.Value as OptionFeatureDataBinding;
                if (optionDataBinding != null)
                {
                    switch(binding.Key)
                    {
                        case "finishing-fold":
                            _finishingFoldDataBinding = optionDataBinding;
                            _finishingFoldDataBinding.PropertyChanged += new PropertyChangedEventHandler(DataBinding_PropertyChanged);
                            break;
                        case "z-fold-halfsheet-orientation":
                            _zFoldHalfsheetOrientationDataBinding = optionDataBinding;
                            _zFoldHalfsheetOrientationDataBinding.PropertyChanged += new PropertyChangedEventHandler(DataBinding_PropertyChanged);
                            break;
                        case "orientation":
                            _jobOrientationDataBinding = optionDataBinding;
                            _jobOrientationDataBinding.PropertyChanged += new PropertyChangedEventHandler(DataBinding_PropertyChanged);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Overlays 1 and 2 are always hidden; overlay 3 shows the half-sheet fold orientation and
        /// overlay 4 the job orientation.
        /// </summary>
        private void UpdateImages()
        {
            // An empty string means no image for that layer; the checks further down compare
            // against it.
            string baseImagePath = "";
            string fold1OverlayImagePath = "";
            string fold2OverlayImagePath = "";
            // Oversized media selects the base image without the "_Doc" suffix;
            // GetJobOrientationOverlayImage also drops overlay 4 in that case.
            bool isJobMediaOversized = FinishingUtility.IsJobMediaOversized(_viewModelServices);

            // The finishing fold binding is expected; nothing here guards against its absence
            // apart from the assertion.
            ObrefenDebug.Assert(_finishingFoldDataBinding != null);
            // The same edge value is passed on to GetJobOrientationOverlayImage, whose switch
            // covers the same four edges.
            switch(_finishingFoldDataBinding.CurrentValue)
            {
                case ValueEnum.BINDING_EDGE_LEFT:  //Left.
                    
                    // Example: left edge on media that is not oversized, half-sheet set to
                    // ORIENTATION1_PORTRAIT and job orientation set to landscape. The base is
                    // Left_ZFold_Doc, overlay 3 is LYR_Left_ZFold_Portrait and overlay 4 is
                    // LYR_Left_ZFold_Document_Landscape.
                    baseImagePath = isJobMediaOversized ? "Finishing_175_MultiFin_BASE_Left_ZFold.png" : "Finishing_175_MultiFin_BASE_Left_ZFold_Doc.png";

                    // Without the half-sheet orientation binding neither overlay is set, even
                    // though the job orientation binding might exist.
                    if (_zFoldHalfsheetOrientationDataBinding != null)
                    {
                        // Any value other than portrait shows the landscape overlay.
                        if (_zFoldHalfsheetOrientationDataBinding.CurrentValue == ValueEnum.ORIENTATION1_PORTRAIT)
                        {
                            // The half-sheet binding is compared with ORIENTATION1_PORTRAIT, while
                            // the job orientation binding is compared with ORIENTATION_PORTRAIT in
                            // GetJobOrientationOverlayImage.
                            fold1OverlayImagePath = "Finishing_175_MultiFin_LYR_Left_ZFold_Portrait.png";
                        }
                        else
                        {
                            fold1OverlayImagePath = "Finishing_175_MultiFin_LYR_Left_ZFold_Landscape.png";
                        }
                        // Called only when the half-sheet binding exists, so overlay 4 depends on
                        // that binding too. With oversized media this returns an empty name and
                        // overlay 4 is collapsed.
                        fold2OverlayImagePath = GetJobOrientationOverlayImage(_finishingFoldDataBinding.CurrentValue);
                    }
                    break;
                case ValueEnum.BINDING_EDGE_RIGHT: //Right.

                    // Same steps as the left edge, with "Right" in each file name.
                    baseImagePath = isJobMediaOversized ? "Finishing_175_MultiFin_BASE_Right_ZFold.png" : "Finishing_175_MultiFin_BASE_Right_ZFold_Doc.png";
                    if (_zFoldHalfsheetOrientationDataBinding != null)
                    {
                        if (_zFoldHalfsheetOrientationDataBinding.CurrentValue == ValueEnum.ORIENTATION1_PORTRAIT)
                        {
                            fold1OverlayImagePath = "Finishing_175_MultiFin_LYR_Right_ZFold_Portrait.png";
                        }
                        else
                        {
                            fold1OverlayImagePath = "Finishing_175_MultiFin_LYR_Right_ZFold_Landscape.png";
                        }
                        fold2OverlayImagePath = GetJobOrientationOverlayImage(_finishingFoldDataBinding.CurrentValue);
                    }
                    break;
                case ValueEnum.BINDING_EDGE_TOP: //Top.
                    
                    // Same steps as the left edge, with "Top" in each file name.
                    baseImagePath = isJobMediaOversized ? "Finishing_175_MultiFin_BASE_Top_ZFold.png" : "Finishing_175_MultiFin_BASE_Top_ZFold_Doc.png";

                    if (_zFoldHalfsheetOrientationDataBinding != null)
                    {
                        if (_zFoldHalfsheetOrientationDataBinding.CurrentValue == ValueEnum.ORIENTATION1_PORTRAIT)
                        {
                            fold1OverlayImagePath = "Finishing_175_MultiFin_LYR_Top_ZFold_Portrait.png";
                        }
                        else
                        {
                            fold1OverlayImagePath = "Finishing_175_MultiFin_LYR_Top_ZFold_Landscape.png";
                        }
                        fold2OverlayImagePath = GetJobOrientationOverlayImage(_finishingFoldDataBinding.CurrentValue);
                    }
                    break;
                case ValueEnum.BINDING_EDGE_BOTTOM: //Bottom.
                    
                    // Same steps as the left edge, with "Bottom" in each file name.
                    baseImagePath = isJobMediaOversized ? "Finishing_175_MultiFin_BASE_Bottom_ZFold.png" : "Finishing_175_MultiFin_BASE_Bottom_ZFold_Doc.png";

                    if (_zFoldHalfsheetOrientationDataBinding != null)
                    {
                        if (_zFoldHalfsheetOrientationDataBinding.CurrentValue == ValueEnum.ORIENTATION1_PORTRAIT)
                        {
                            fold1OverlayImagePath = "Finishing_175_MultiFin_LYR_Bottom_ZFold_Portrait.png";
                        }
                        else
                        {
                            fold1OverlayImagePath = "Finishing_175_MultiFin_LYR_Bottom_ZFold_Landscape.png";
                        }
                        fold2OverlayImagePath = GetJobOrientationOverlayImage(_finishingFoldDataBinding.CurrentValue);
                    }
                    break;
                // An unknown binding edge shows the square base image with no overlays.
                default:
                    // Both overlay names stay empty here, so overlays 3 and 4 are collapsed below.
                    baseImagePath = "Finishing_175_MultiFin_BASE_Square.png";
                    break;
            }
            // ImageData.GetImagePath turns the file name into a path, which is loaded through a
            // relative Uri; the same steps are repeated for each overlay.
            string imagePath = ImageData.GetImagePath(baseImagePath);
            BitmapImage imageToSet = new BitmapImage(new System.Uri(imagePath, System.UriKind.Relative));
            BaseImage = imageToSet;

            // Visibility is reset on every update so overlays from an earlier edge do not stay
            // visible.
            OverlayImage1Visibility = Visibility.Collapsed;
            // Overlays 1 and 2 are never given an image here; they are only collapsed.
            OverlayImage2Visibility = Visibility.Collapsed;
            
            // An empty path leaves the old image in place but hides it.
            if (fold1OverlayImagePath != "")
            {
                imagePath = ImageData.GetImagePath(fold1OverlayImagePath);
                imageToSet = new BitmapImage(new System.Uri(imagePath, System.UriKind.Relative));
                // The image is assigned before the layer is made visible, so it is never shown
                // with a stale image.
                OverlayImage3 = imageToSet;
                OverlayImage3Visibility = Visibility.Visible;
            }
            else
            {
                // The earlier image stays in OverlayImage3; it is only hidden until a later pass
                // assigns a new one.
                OverlayImage3Visibility = Visibility.Collapsed;
            }

            if (fold2OverlayImagePath != "")
            {
                imagePath = ImageData.GetImagePath(fold2OverlayImagePath);
                imageToSet = new BitmapImage(new System.Uri(imagePath, System.UriKind.Relative));
                OverlayImage4 = imageToSet;
                OverlayImage4Visibility = Visibility.Visible;
            }
            else
            {
                // Likewise, OverlayImage4 keeps its earlier image while hidden.
                OverlayImage4Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns an empty name when media is oversized, the job orientation binding is missing,
        /// or the edge is not one of the four; any orientation other than portrait gives the
        /// landscape image.
        /// </summary>
        private string GetJobOrientationOverlayImage(ValueEnum bindingEdge)
        {
            // The empty name is the value that tells UpdateImages to collapse overlay 4.
            string overlayFileName = "";

            // The method checks the oversized case itself instead of relying on UpdateImages'
            // earlier result.
            if (FinishingUtility.IsJobMediaOversized(_viewModelServices))
            {
                return overlayFileName;
            }

            ValueEnum orientation;
            switch(bindingEdge)
            {
                case ValueEnum.BINDING_EDGE_LEFT:  //Left.
                    if (_jobOrientationDataBinding != null)
                    {
                        orientation = _jobOrientationDataBinding.CurrentValue;
                        if (orientation == ValueEnum.ORIENTATION_PORTRAIT)
                        {
                            return "Finishing_175_MultiFin_LYR_Left_ZFold_Document_Portrait.png";
                        }
                        else
                        {
                            return "Finishing_175_MultiFin_LYR_Left_ZFold_Document_Landscape.png";
                        }
                    }
                    // Reached only when the job orientation binding is null, and falls through to
                    // the empty name returned below.
                    break;
                case ValueEnum.BINDING_EDGE_RIGHT: //Right. 
                    if (_jobOrientationDataBinding != null)
                    {
                        orientation = _jobOrientationDataBinding.CurrentValue;
                        if (orientation == ValueEnum.ORIENTATION_PORTRAIT)
                        {
                            return ("Finishing_175_MultiFin_LYR_Right_ZFold_Document_Portrait.png");
                        }
                        else
                        {
                            return ("Finishing_175_MultiFin_LYR_Right_ZFold_Document_Landscape.png");
                        }
                    }
                    break;
                case ValueEnum.BINDING_EDGE_TOP: //Top.
                    if (_jobOrientationDataBinding != null)
                    {
                        orientation = _jobOrientationDataBinding.CurrentValue;
                        if (orientation == ValueEnum.ORIENTATION_PORTRAIT)
                        {
                            return ("Finishing_175_MultiFin_LYR_Top_ZFold_Document_Portrait.png");
                        }
                        else
                        {
                            return ("Finishing_175_MultiFin_LYR_Top_ZFold_Document_Landscape.png");
                        }
                    }
                    break;
                case ValueEnum.BINDING_EDGE_BOTTOM: //Bottom.
                    if (_jobOrientationDataBinding != null)
                    {
                        orientation = _jobOrientationDataBinding.CurrentValue;
                        if (orientation == ValueEnum.ORIENTATION_PORTRAIT)
                        {
                            return ("Finishing_175_MultiFin_LYR_Bottom_ZFold_Document_Portrait.png");
                        }
                        else
                        {
                            return ("Finishing_175_MultiFin_LYR_Bottom_ZFold_Document_Landscape.png");
                        }
                    }
                    break;
            }
            // Reached when the binding is null or the edge is not one of the four cases.
            return overlayFileName;
        }

        public override void BuildPresentation(Panel panel)
        {
            // The panel is stored first because BuildUI adds the template to it. A second call
            // would add a second template and point _imageControl at the new one.
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (IsHidden)
            {
                // Collapsed rather than Hidden, so the hidden preview takes no layout space in the
                // panel.
                _imageControl.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                _imageControl.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Enabled state does not change the preview.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {

        }
    }
}
