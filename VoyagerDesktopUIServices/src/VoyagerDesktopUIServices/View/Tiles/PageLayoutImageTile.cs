/*
 * Shows a preview picture of the page layout that follows the current n-up, duplex, borders and
 * booklet-finishing settings. The constructor picks the matching bindings out of the dictionary it
 * is given and subscribes to their PropertyChanged events. BuildPresentation then stores the panel
 * and builds the template, and the first picture is drawn there. Each later CurrentValue change on
 * any of the four bindings runs UpdateImage again. UpdateImage rebuilds the picture from all
 * current values: GetImageFilename chooses a file name, ImageData turns that name into a relative
 * path, and a new BitmapImage is assigned to the template's image control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.View;
using VoyagerDesktopUIServices.View.Templates;
using VoyagerDesktopUIServices.TextResources;
using static ObbeNo.DataModelIdsClr;

/// <summary>
/// This tile is used to display either n-up layout or booklet layout image. It observes
/// features that can affect the n-up layout on Job Layout tab:
///  - booklet-n-up
///  - duplex
///  - booklet-finishing
///  - borders
/// </summary>
namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The tile keeps no layout state of its own: every picture is worked out again from the
    /// bindings' current values, so the order in which settings change makes no difference to the
    /// result.
    /// </summary>
    class PageLayoutImageTile : TileBase, IMultiFeatureObserverTile
    {
        /// <summary>
        /// Backing field for FeatureName, set in BuildUI from the page-layout-preview text
        /// resource.
        /// </summary>
        private string _featureName;

        /// <summary>
        /// Each of these stays null when its key is missing from the constructor's dictionary or
        /// its value is not an OptionFeatureDataBinding, and GetImageFilename checks each one for
        /// null before reading it.
        /// </summary>
        private OptionFeatureDataBinding _nUpBinding;
        private OptionFeatureDataBinding _duplexBinding;
        private OptionFeatureDataBinding _bordersBinding;
        private OptionFeatureDataBinding _bookletFinishingBinding;

        /// <summary>
        /// Image control inside the template. It is assigned only in BuildUI, so UpdateImage can
        /// run only after BuildPresentation has been called.
        /// </summary>
        private Image _image;

        /// <summary>
        /// The subscriptions are made here, before any panel or image exists. A CurrentValue change
        /// raised before BuildPresentation would therefore reach UpdateImage while _image is still
        /// null.
        /// </summary>
        public PageLayoutImageTile(Dictionary<string, DataBindingBase> bindings, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            SetUpBindings(bindings);
        }

        /// <summary>
        /// Plain get/set with no change notification, so anything bound to it reads whatever value
        /// is present when it reads.
        /// </summary>
        public string FeatureName { get { return _featureName; } set { _featureName = value; } }

        /// <summary>
        /// Called from BuildPresentation once _panel has been set; it uses _panel directly.
        /// </summary>
        public void BuildUI()
        {
            VDLayoutImageTemplate tileUC = new VDLayoutImageTemplate();
            // DataContext is the tile itself, so bindings in the template resolve against this
            // object's public members such as FeatureName.
            tileUC.DataContext = this;
            // The image control is cached before UpdateImage runs below, because UpdateImage
            // writes to it.
            _image = tileUC.Layout_Image;

            // The template is added to whatever panel BuildPresentation stored; calling BuildUI
            // twice would add a second template and repoint _image to the new one.
            _panel.Children.Add(tileUC);
            // FeatureName is assigned after the DataContext is set, and its setter raises no
            // notification.
            FeatureName = TextResources.TextResources.IDS_PAGE_LAYOUT_PREVIEW;

            // Draws the first picture from the bindings' values at build time; later pictures come
            // only from DataBinding_PropertyChanged.
            UpdateImage();
        }

        /// <summary>
        /// Shared handler for all four subscribed bindings. The sender is not inspected, because
        /// the picture depends on all four values together.
        /// </summary>
        public void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the CurrentValue property matters, so other property notifications from the
            // same bindings cause no reload.
            if (e.PropertyName == "CurrentValue")
            {
                // Update images on page layout
                UpdateImage();
            }
        }

        /// <summary>
        /// Keys not listed in the switch are ignored, and so are values that are not
        /// OptionFeatureDataBinding (the as cast yields null). A Dictionary cannot hold duplicate
        /// keys, so each field is assigned and subscribed at most once.
        /// </summary>
        private void SetUpBindings(Dictionary<string, DataBindingBase> bindings)
        {
            foreach (KeyValuePair<string, DataBindingBase> bindingPair in bindings)
            {
                OptionFeatureDataBinding optionFeatureDataBinding = bindingPair.Value as OptionFeatureDataBinding;

                if (optionFeatureDataBinding != null)
                {
                    // Keys are matched exactly and case-sensitively as the four feature names
                    // below.
                    switch (bindingPair.Key)
                    {
                        case "duplex":
                            _duplexBinding = optionFeatureDataBinding;
                            _duplexBinding.PropertyChanged += DataBinding_PropertyChanged;
                            break;

                        case "booklet-n-up":
                            _nUpBinding = optionFeatureDataBinding;
                            _nUpBinding.PropertyChanged += DataBinding_PropertyChanged;
                            break;

                        case "borders":
                            _bordersBinding = optionFeatureDataBinding;
                            _bordersBinding.PropertyChanged += DataBinding_PropertyChanged;
                            break;

                        case "booklet-finishing":
                            _bookletFinishingBinding = optionFeatureDataBinding;
                            _bookletFinishingBinding.PropertyChanged += DataBinding_PropertyChanged;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Each call creates a new BitmapImage, even when the chosen file name is the same as
        /// before.
        /// </summary>
        private void UpdateImage()
        {
            // The file name goes through ImageData.GetImagePath, and the returned string is then
            // treated as a relative URI.
            string imagePath = ImageData.GetImagePath(GetImageFilename());

            // UriKind.Relative means the Uri constructor throws if the path it receives is
            // absolute.
            BitmapImage image = new BitmapImage(new Uri(imagePath, UriKind.Relative));
            _image.Source = image;
        }

        /// <summary>
        /// Chooses one picture name in three steps. Step one: booklet modes pick a booklet picture
        /// by borders and finishing. Step two: other n-up values pick by borders, then duplex, then
        /// count. Step three: anything unmatched ends at the 1-up, one-sided, no-border name at the
        /// end. Example: borders value 7610, duplex VAL_SIDES_TWO_SIDED_FLIP_SHORT_EDGE and n-up
        /// VAL_PAGE_LAYOUT_NUP_4 give "PageLayout_256_4up_2Sided_FlipShort_Brdrs.png".
        /// </summary>
        private string GetImageFilename()
        {
            // No-border names, one per count (1, 2, 4, 6, 9, 16) in three variants: one-sided,
            // long-edge flip and short-edge flip.
            const string IMAGENAME_1_1SIDED_NOBORDER = "PageLayout_256_1up_1Sided_NoBrdrs.png";
            const string IMAGENAME_1_2SIDED_NOBORDER = "PageLayout_256_1up_2Sided_FlipLong_NoBrdrs.png";
            const string IMAGENAME_1_2SIDED_NOBORDER_FLIPSHORT = "PageLayout_256_1up_2Sided_FlipShort_NoBrdrs.png";
            const string IMAGENAME_2_1SIDED_NOBORDER = "PageLayout_256_2up_1Sided_NoBrdrs.png";
            const string IMAGENAME_2_2SIDED_NOBORDER = "PageLayout_256_2up_2Sided_FlipLong_NoBrdrs.png";
            const string IMAGENAME_2_2SIDED_NOBORDER_FLIPSHORT = "PageLayout_256_2up_2Sided_FlipShort_NoBrdrs.png";
            const string IMAGENAME_4_1SIDED_NOBORDER = "PageLayout_256_4up_1Sided_NoBrdrs.png";
            const string IMAGENAME_4_2SIDED_NOBORDER = "PageLayout_256_4up_2Sided_FlipLong_NoBrdrs.png";
            const string IMAGENAME_4_2SIDED_NOBORDER_FLIPSHORT = "PageLayout_256_4up_2Sided_FlipShort_NoBrdrs.png";
            const string IMAGENAME_6_1SIDED_NOBORDER = "PageLayout_256_6up_1Sided_NoBrdrs.png";
            const string IMAGENAME_6_2SIDED_NOBORDER = "PageLayout_256_6up_2Sided_FlipLong_NoBrdrs.png";
            const string IMAGENAME_6_2SIDED_NOBORDER_FLIPSHORT = "PageLayout_256_6up_2Sided_FlipShort_NoBrdrs.png";
            const string IMAGENAME_9_1SIDED_NOBORDER = "PageLayout_256_9up_1Sided_NoBrdrs.png";
            const string IMAGENAME_9_2SIDED_NOBORDER = "PageLayout_256_9up_2Sided_FlipLong_NoBrdrs.png";
            const string IMAGENAME_9_2SIDED_NOBORDER_FLIPSHORT = "PageLayout_256_9up_2Sided_FlipShort_NoBrdrs.png";
            const string IMAGENAME_16_1SIDED_NOBORDER = "PageLayout_256_16up_1Sided_NoBrdrs.png";
            const string IMAGENAME_16_2SIDED_NOBORDER = "PageLayout_256_16up_2Sided_FlipLong_NoBrdrs.png";
            const string IMAGENAME_16_2SIDED_NOBORDER_FLIPSHORT = "PageLayout_256_16up_2Sided_FlipShort_NoBrdrs.png";
            // Border names, following the same count and variant pattern as the no-border set
            // above.
            const string IMAGENAME_1_1SIDED_BORDER = "PageLayout_256_1up_1Sided_Brdrs.png";
            const string IMAGENAME_1_2SIDED_BORDER = "PageLayout_256_1up_2Sided_FlipLong_Brdrs.png";
            const string IMAGENAME_1_2SIDED_BORDER_FLIPSHORT = "PageLayout_256_1up_2Sided_FlipShort_Brdrs.png";
            const string IMAGENAME_2_1SIDED_BORDER = "PageLayout_256_2up_1Sided_Brdrs.png";
            const string IMAGENAME_2_2SIDED_BORDER = "PageLayout_256_2up_2Sided_FlipLong_Brdrs.png";
            const string IMAGENAME_2_2SIDED_BORDER_FLIPSHORT = "PageLayout_256_2up_2Sided_FlipShort_Brdrs.png";
            const string IMAGENAME_4_1SIDED_BORDER = "PageLayout_256_4up_1Sided_Brdrs.png";
            const string IMAGENAME_4_2SIDED_BORDER = "PageLayout_256_4up_2Sided_FlipLong_Brdrs.png";
            const string IMAGENAME_4_2SIDED_BORDER_FLIPSHORT = "PageLayout_256_4up_2Sided_FlipShort_Brdrs.png";
            const string IMAGENAME_6_1SIDED_BORDER = "PageLayout_256_6up_1Sided_Brdrs.png";
            const string IMAGENAME_6_2SIDED_BORDER = "PageLayout_256_6up_2Sided_FlipLong_Brdrs.png";
            const string IMAGENAME_6_2SIDED_BORDER_FLIPSHORT = "PageLayout_256_6up_2Sided_FlipShort_Brdrs.png";
            const string IMAGENAME_9_1SIDED_BORDER = "PageLayout_256_9up_1Sided_Brdrs.png";
            const string IMAGENAME_9_2SIDED_BORDER = "PageLayout_256_9up_2Sided_FlipLong_Brdrs.png";
            const string IMAGENAME_9_2SIDED_BORDER_FLIPSHORT = "PageLayout_256_9up_2Sided_FlipShort_Brdrs.png";
            const string IMAGENAME_16_1SIDED_BORDER = "PageLayout_256_16up_1Sided_Brdrs.png";
            const string IMAGENAME_16_2SIDED_BORDER = "PageLayout_256_16up_2Sided_FlipLong_Brdrs.png";
            const string IMAGENAME_16_2SIDED_BORDER_FLIPSHORT = "PageLayout_256_16up_2Sided_FlipShort_Brdrs.png";

            // Without an n-up binding nothing else is consulted, and the final return gives the
            // 1-up, one-sided, no-border picture.
            if (_nUpBinding != null)
            {
                // Both booklet mode values lead to the booklet pictures, and duplex is never read
                // on that path.
                ValueEnum nUpValue = _nUpBinding.CurrentValue;

                if (nUpValue == ValueEnum.PrintedtorealAttr_BookletMode || nUpValue == ValueEnum.PrintedtorealAttr_BookletMode2)
                {
                    // Booklet n-up scenarios
                    ValueEnum? bordersValue = _bordersBinding == null ? (ValueEnum?)null : _bordersBinding.CurrentValue;

                    // When the borders binding is missing, bordersValue is null and this lifted
                    // comparison is false, so the no-border booklet pictures are used.
                    if (bordersValue == ValueEnum.Finishingtemplate_Diecutjob)
                    {
                        // With no finishing binding, the plain booklet picture is chosen, as in
                        // the default case below.
                        if (_bookletFinishingBinding == null)
                        {
                            return "PageLayout_256_Booklet_Brdrs.png";
                        }

                        ValueEnum bookletFinishingValue = _bookletFinishingBinding.CurrentValue;

                        // Only the two finishing values Booklet_Fold and Booklet_FoldAndStaple
                        // have their own pictures. For example, Booklet_FoldAndStaple here gives
                        // "PageLayout_256_Booklet_Fold_Staple_Brdrs.png".
                        switch (bookletFinishingValue)
                        {
                            case ValueEnum.Booklet_Fold:
                                return "PageLayout_256_Booklet_Fold_Brdrs.png";

                            case ValueEnum.Booklet_FoldAndStaple:
                                return "PageLayout_256_Booklet_Fold_Staple_Brdrs.png";

                            // Any other finishing value, including unrelated ones, shows the
                            // booklet without fold marks.
                            default:
                                return "PageLayout_256_Booklet_Brdrs.png";
                        }
                    }
                    else
                    {
                        // This branch covers a missing borders binding and any borders value other
                        // than the one tested above.
                        if (_bookletFinishingBinding == null)
                        {
                            return "PageLayout_256_Booklet_NoBrdrs.png";
                        }

                        ValueEnum bookletFinishingValue = _bookletFinishingBinding.CurrentValue;

                        switch (bookletFinishingValue)
                        {
                            case ValueEnum.Booklet_Fold:
                                return "PageLayout_256_Booklet_Fold_NoBrdrs.png";

                            case ValueEnum.Booklet_FoldAndStaple:
                                return "PageLayout_256_Booklet_Fold_Staple_NoBrdrs.png";

                            default:
                                return "PageLayout_256_Booklet_NoBrdrs.png";
                        }
                    }
                }
                else
                {
                    // Default n-up
                    ValueEnum? bordersValue = _bordersBinding == null ? (ValueEnum?)null : _bordersBinding.CurrentValue;

                    // The borders value is compared with the numeric value cast to ValueEnum, not
                    // with a named member. A null bordersValue (no borders binding) fails this
                    // test and goes to the no-border branch.
                    if (bordersValue == (ValueEnum)7610) // Finishingtemplate_Diecutjob - Borders = Yes
                    {
                        // With no duplex binding the value falls back to Duplexopts_Default. That
                        // value is neither two-sided value, so the one-sided pictures are used.
                        ValueEnum duplexValue = _duplexBinding == null ? ValueEnum.Duplexopts_Default : _duplexBinding.CurrentValue;

                        // The two duplex tests are separate ifs rather than else-if, but both can
                        // never be true at once, and each successful switch returns.
                        if (duplexValue == ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_LONG_EDGE)
                        {
                            // Reads the n-up value again from the binding; it holds the same
                            // binding state as nUpValue above.
                            ValueEnum nUpValue2 = _nUpBinding.CurrentValue;

                            // Each layout has two values that map to the same picture: one
                            // VAL_UI_BNUP_* and one VAL_PAGE_LAYOUT_NUP_*. An n-up value not
                            // listed here leaves the switch without returning, so control falls
                            // through to the one-sided switch below.
                            switch (nUpValue2)
                            {
                                case ValueEnum.VAL_UI_BNUP_1:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_1:
                                    return IMAGENAME_1_2SIDED_BORDER;

                                case ValueEnum.VAL_UI_BNUP_2:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_2:
                                    return IMAGENAME_2_2SIDED_BORDER;

                                case ValueEnum.VAL_UI_BNUP_4:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_4:
                                    return IMAGENAME_4_2SIDED_BORDER;

                                case ValueEnum.VAL_UI_BNUP_6:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_6:
                                    return IMAGENAME_6_2SIDED_BORDER;

                                case ValueEnum.VAL_UI_BNUP_9:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_9:
                                    return IMAGENAME_9_2SIDED_BORDER;

                                // All three border branches map the 16-up values to the 16-up pictures.
                                case ValueEnum.VAL_UI_BNUP_16:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_16:
                                    return IMAGENAME_16_2SIDED_BORDER;
                            }
                        }

                        // The short-edge flip uses the same count mapping as the long-edge flip
                        // and differs only in the _FlipShort names.
                        if (duplexValue == ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_SHORT_EDGE)
                        {
                            ValueEnum nUpValue2 = _nUpBinding.CurrentValue;

                            switch (nUpValue2)
                            {
                                case ValueEnum.VAL_UI_BNUP_1:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_1:
                                    return IMAGENAME_1_2SIDED_BORDER_FLIPSHORT;

                                case ValueEnum.VAL_UI_BNUP_2:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_2:
                                    return IMAGENAME_2_2SIDED_BORDER_FLIPSHORT;

                                case ValueEnum.VAL_UI_BNUP_4:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_4:
                                    return IMAGENAME_4_2SIDED_BORDER_FLIPSHORT;

                                case ValueEnum.VAL_UI_BNUP_6:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_6:
                                    return IMAGENAME_6_2SIDED_BORDER_FLIPSHORT;

                                case ValueEnum.VAL_UI_BNUP_9:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_9:
                                    return IMAGENAME_9_2SIDED_BORDER_FLIPSHORT;

                                case ValueEnum.VAL_UI_BNUP_16:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_16:
                                    return IMAGENAME_16_2SIDED_BORDER_FLIPSHORT;
                            }
                        }

                        // Default
                        switch (_nUpBinding.CurrentValue)
                        {
                            // This one-sided switch is reached in three cases: duplex is neither
                            // two-sided value, or no duplex binding exists, or a two-sided switch
                            // above found no matching n-up value. For example, duplex missing and
                            // VAL_UI_BNUP_6 give "PageLayout_256_6up_1Sided_Brdrs.png".
                            case ValueEnum.VAL_UI_BNUP_1:
                                return IMAGENAME_1_1SIDED_BORDER;

                            case ValueEnum.VAL_UI_BNUP_2:
                                return IMAGENAME_2_1SIDED_BORDER;

                            case ValueEnum.VAL_UI_BNUP_4:
                                return IMAGENAME_4_1SIDED_BORDER;

                            case ValueEnum.VAL_UI_BNUP_6:
                                return IMAGENAME_6_1SIDED_BORDER;

                            case ValueEnum.VAL_UI_BNUP_9:
                                return IMAGENAME_9_1SIDED_BORDER;

                            case ValueEnum.VAL_UI_BNUP_16:
                                return IMAGENAME_16_1SIDED_BORDER;

                            // The VAL_PAGE_LAYOUT_NUP_* cases return the same names as their
                            // VAL_UI_BNUP_* counterparts above.
                            case ValueEnum.VAL_PAGE_LAYOUT_NUP_1:
                                return IMAGENAME_1_1SIDED_BORDER;

                            case ValueEnum.VAL_PAGE_LAYOUT_NUP_2:
                                return IMAGENAME_2_1SIDED_BORDER;

                            case ValueEnum.VAL_PAGE_LAYOUT_NUP_4:
                                return IMAGENAME_4_1SIDED_BORDER;

                            case ValueEnum.VAL_PAGE_LAYOUT_NUP_6:
                                return IMAGENAME_6_1SIDED_BORDER;

                            case ValueEnum.VAL_PAGE_LAYOUT_NUP_9:
                                return IMAGENAME_9_1SIDED_BORDER;

                            case ValueEnum.VAL_PAGE_LAYOUT_NUP_16:
                                return IMAGENAME_16_1SIDED_BORDER;
                        }
                    }
                    else
                    {
                        // With no duplex binding the value falls back to Duplexopts_Default. That
                        // value is neither two-sided value, so the one-sided pictures are used.
                        ValueEnum duplexValue = _duplexBinding == null ? ValueEnum.Duplexopts_Default : _duplexBinding.CurrentValue;

                        // Same layout as the border branch, with the NoBrdrs names. For example,
                        // long-edge duplex with VAL_UI_BNUP_2 gives
                        // "PageLayout_256_2up_2Sided_FlipLong_NoBrdrs.png".
                        if (duplexValue == ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_LONG_EDGE)
                        {
                            switch (_nUpBinding.CurrentValue)
                            {
                                case ValueEnum.VAL_UI_BNUP_1:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_1:
                                    return IMAGENAME_1_2SIDED_NOBORDER;

                                case ValueEnum.VAL_UI_BNUP_2:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_2:
                                    return IMAGENAME_2_2SIDED_NOBORDER;

                                case ValueEnum.VAL_UI_BNUP_4:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_4:
                                    return IMAGENAME_4_2SIDED_NOBORDER;

                                case ValueEnum.VAL_UI_BNUP_6:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_6:
                                    return IMAGENAME_6_2SIDED_NOBORDER;

                                case ValueEnum.VAL_UI_BNUP_9:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_9:
                                    return IMAGENAME_9_2SIDED_NOBORDER;

                                case ValueEnum.VAL_UI_BNUP_16:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_16:
                                    return IMAGENAME_16_2SIDED_NOBORDER;
                            }
                        }

                        // Reached when the long-edge test failed or its switch matched nothing; it
                        // only returns for the short-edge flip value.
                        if (duplexValue == ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_SHORT_EDGE)
                        {
                            switch (_nUpBinding.CurrentValue)
                            {
                                case ValueEnum.VAL_UI_BNUP_1:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_1:
                                    return IMAGENAME_1_2SIDED_NOBORDER_FLIPSHORT;

                                case ValueEnum.VAL_UI_BNUP_2:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_2:
                                    return IMAGENAME_2_2SIDED_NOBORDER_FLIPSHORT;

                                case ValueEnum.VAL_UI_BNUP_4:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_4:
                                    return IMAGENAME_4_2SIDED_NOBORDER_FLIPSHORT;

                                case ValueEnum.VAL_UI_BNUP_6:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_6:
                                    return IMAGENAME_6_2SIDED_NOBORDER_FLIPSHORT;

                                case ValueEnum.VAL_UI_BNUP_9:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_9:
                                    return IMAGENAME_9_2SIDED_NOBORDER_FLIPSHORT;

                                case ValueEnum.VAL_UI_BNUP_16:
                                case ValueEnum.VAL_PAGE_LAYOUT_NUP_16:
                                    return IMAGENAME_16_2SIDED_NOBORDER_FLIPSHORT;
                            }
                        }

                        // Default
                        switch (_nUpBinding.CurrentValue)
                        {
                            // If this switch also matches nothing, control leaves every branch and
                            // reaches the final return.
                            case ValueEnum.VAL_UI_BNUP_1:
                                return IMAGENAME_1_1SIDED_NOBORDER;

                            case ValueEnum.VAL_UI_BNUP_2:
                                return IMAGENAME_2_1SIDED_NOBORDER;

                            case ValueEnum.VAL_UI_BNUP_4:
                                return IMAGENAME_4_1SIDED_NOBORDER;

                            case ValueEnum.VAL_UI_BNUP_6:
                                return IMAGENAME_6_1SIDED_NOBORDER;

                            case ValueEnum.VAL_UI_BNUP_9:
                                return IMAGENAME_9_1SIDED_NOBORDER;

                            case ValueEnum.VAL_UI_BNUP_16:
                                return IMAGENAME_16_1SIDED_NOBORDER;

                            case ValueEnum.VAL_PAGE_LAYOUT_NUP_1:
                                return IMAGENAME_1_1SIDED_NOBORDER;

                            case ValueEnum.VAL_PAGE_LAYOUT_NUP_2:
                                return IMAGENAME_2_1SIDED_NOBORDER;

                            case ValueEnum.VAL_PAGE_LAYOUT_NUP_4:
                                return IMAGENAME_4_1SIDED_NOBORDER;

                            case ValueEnum.VAL_PAGE_LAYOUT_NUP_6:
                                return IMAGENAME_6_1SIDED_NOBORDER;

                            case ValueEnum.VAL_PAGE_LAYOUT_NUP_9:
                                return IMAGENAME_9_1SIDED_NOBORDER;

                            case ValueEnum.VAL_PAGE_LAYOUT_NUP_16:
                                return IMAGENAME_16_1SIDED_NOBORDER;
                        }
                    }
                }
            }

            // This final return covers a missing n-up binding and any non-booklet n-up value
            // outside the twelve listed.
            return IMAGENAME_1_1SIDED_NOBORDER;
        }

        /// <summary>
        /// Build a page layout image on the given panel
        /// </summary>
        public override void BuildPresentation(Panel panel)
        {
            // The panel has to be stored before BuildUI runs, because BuildUI adds the template to
            // _panel.
            _panel = panel;
            // Building the UI also draws the first picture, so the preview matches the bindings as
            // soon as it is shown.
            BuildUI();
        }

        /// <summary>
        /// Changes to the hidden state cause no action in this tile; the built template and picture
        /// stay as they are.
        /// </summary>
        protected override void ProcessIsHiddenChanged()
        {
        }

        /// <summary>
        /// Changes to the enabled state likewise cause no action; the picture keeps updating from
        /// binding changes either way.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {
        }
    }
}
