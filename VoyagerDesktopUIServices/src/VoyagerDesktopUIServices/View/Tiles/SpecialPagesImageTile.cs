/*
 * Shows a preview bitmap of the job's current special pages, chosen from front cover, back cover,
 * inserts, exceptions and whether the covers are on separate sheets. The constructor gets the
 * special pages services and hooks the "covers" binding. BuildPresentation stores the host panel
 * and then calls BuildUI, which creates the template, takes its Image, draws the first bitmap and
 * subscribes to SpecialPagesChanged. After that, a CurrentValue change on the covers binding or a
 * SpecialPagesChanged event rebuilds the file name through GetImageFilename and swaps the image
 * source.
 */
using System.Windows;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Controls;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Data;

using VoyagerDesktopUIServices.View.Templates;
using VoyagerDesktopUIServices.TextResources;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// This is an Tile that displays a bitmap that represents the current special pages state on the preview area.
    /// </summary>
    class SpecialPagesImageTile : TileBase, IMultiFeatureObserverTile
    {
        private string _featureName;

        /// <summary>
        /// Holds the binding found under the key "covers", if it is an OptionFeatureDataBinding. It
        /// stays null otherwise, and GetImageFilename then treats the covers as not being on
        /// separate sheets.
        /// </summary>
        private OptionFeatureDataBinding _coversBinding;
        /// <summary>
        /// Fetched once in the constructor. It supplies the four flags that GetImageFilename reads
        /// and the SpecialPagesChanged event that BuildUI subscribes to.
        /// </summary>
        private ISpecialPagesServices _specialPagesServices;

        /// <summary>
        /// Assigned in BuildUI from the template, and UpdateImage writes to it, so UpdateImage
        /// needs BuildUI to have run first.
        /// </summary>
        private Image _image;

        /// <summary>
        /// Constructor.  Takes a dictionary which has bindings into the ViewModels for the MFD features.  Also takes the ViewModelServices object for making requests back into the ViewModel, if necessary.
        /// </summary>
        /// <param name="bindings"></param>
        /// <param name="viewModelServices"></param>
        public SpecialPagesImageTile(Dictionary<string, DataBindingBase> bindings, IViewModelServices viewModelServices) : base(viewModelServices)
        {
            _specialPagesServices = viewModelServices.GetSpecialPagesServices();

            SetUpBindings(bindings);
        }

        /// <summary>
        /// FeatureName describes the feature controlled by this tile.
        /// </summary>
        public string FeatureName
        {
            get { return _featureName; }
            set { _featureName = value; }
        }

        /// <summary>
        /// This method is used to instantiate the visual components of the tile.
        /// </summary>
        public void BuildUI()
        {
            VDLayoutImageTemplate templateControl = new VDLayoutImageTemplate();
            // Template bindings resolve against this tile, for example FeatureName.
            templateControl.DataContext = this;
            _image = (Image)templateControl.Layout_Image;

            // Relies on _panel having been stored by BuildPresentation before this method runs.
            _panel.Children.Add(templateControl);

            // Need to do BEFORE UpdateImage() is called.
            FeatureName = TextResources.TextResources.IDS_SPECIAL_PAGES_PREVIEW;

            // Draws the state as it is now, since the SpecialPagesChanged event only reports later
            // changes.
            UpdateImage();

            _specialPagesServices.SpecialPagesChanged += SpecialPagesChanged;
        }

        /// <summary>
        /// Whenever a data binding property changes, this handler is invoked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property notifications from the covers binding do not change the image.
            if (e.PropertyName == "CurrentValue")
            {
                UpdateImage();
            }
        }

        /// <summary>
        /// This simply processes the dictionary and copies the related bindings to locals.
        /// </summary>
        /// <param name="bindings"></param>
        private void SetUpBindings(Dictionary<string, DataBindingBase> bindings)
        {
            foreach (KeyValuePair<string, DataBindingBase> kvp in bindings)
            {
                // Entries whose value is not an OptionFeatureDataBinding, and any key other than
                // "covers", are skipped.
                OptionFeatureDataBinding binding = kvp.Value as OptionFeatureDataBinding;
                if (binding != null)
                {
                    switch (kvp.Key)
                    {
                        case "covers":
                            _coversBinding = binding;
                            _coversBinding.PropertyChanged += new PropertyChangedEventHandler(DataBinding_PropertyChanged);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Called whenever the special pages are directly changed by the control system.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpecialPagesChanged(object sender, System.EventArgs e)
        {
            UpdateImage();
        }

        private void UpdateImage()
        {
            // The file name from GetImageFilename is turned into a path by ImageData and loaded as
            // a relative URI.
            string path = ImageData.GetImagePath(GetImageFilename());
            BitmapImage imageSource = new BitmapImage(new System.Uri(path, System.UriKind.Relative));
            _image.Source = imageSource;
        }

        private string GetImageFilename()
        {
            // The flags are tested in the order front cover, back cover, insert, exception, so
            // each of the 16 combinations maps to one file name. Only the case with both covers is
            // split further into FBD or FBS. For example, front and back covers on separate
            // sheets, no insert and one exception give
            // "SpecialPages_256_CoversFBS_Exceptions.png".
            if (_specialPagesServices.HasFrontCover)
            {
                if (_specialPagesServices.HasBackCover)
                {
                    bool isSeparateCoverSheets = false;
                    if (_coversBinding != null)
                    {
                        // Only COVERS_SEPARATE_SHEETS picks the FBS images. Any other value, or a
                        // missing binding, picks FBD.
                        isSeparateCoverSheets = (_coversBinding.CurrentValue == ValueEnum.COVERS_SEPARATE_SHEETS);
                    }
                    if (_specialPagesServices.HasInsert)
                    {
                        if (_specialPagesServices.HasException)
                        {
                            if (!isSeparateCoverSheets)
                            {
                                return "SpecialPages_256_CoversFBD_Inserts_Exceptions.png";
                            }
                            else
                            {
                                return "SpecialPages_256_CoversFBS_Inserts_Exceptions.png"; 
                            }
                        }
                        else
                        {
                            if (!isSeparateCoverSheets)
                            {
                                return "SpecialPages_256_CoversFBD_Inserts.png"; 
                            }
                            else
                            {
                                return "SpecialPages_256_CoversFBS_Inserts.png"; 
                            }
                        }
                    }
                    else
                    {
                        if (_specialPagesServices.HasException)
                        {
                            if (!isSeparateCoverSheets)
                            {
                                return "SpecialPages_256_CoversFBD_Exceptions.png"; 
                            }
                            else
                            {
                                return "SpecialPages_256_CoversFBS_Exceptions.png"; 
                            }
                        }
                        else
                        {
                            if (!isSeparateCoverSheets)
                            {
                                return "SpecialPages_256_CoversFBD.png"; 
                            }
                            else
                            {
                                return "SpecialPages_256_CoversFBS.png"; 
                            }
                        }
                    }
                }       
                else
                {
                    // With the front cover only, the covers binding is not consulted.
                    if (_specialPagesServices.HasInsert)
                    {
                        if (_specialPagesServices.HasException)
                        {
                            return "SpecialPages_256_CoversF_Inserts_Exceptions.png";
                        }
                        else
                        {
                            return "SpecialPages_256_CoversF_Inserts.png";
                        }
                    }
                    else
                    {
                        if (_specialPagesServices.HasException)
                        {
                            return "SpecialPages_256_CoversF_Exceptions.png";
                        }
                        else
                        {
                            return "SpecialPages_256_CoversF.png";
                        }
                    }
                }
            }
            else
            {
                // With the back cover only, the file name depends just on inserts and exceptions.
                if (_specialPagesServices.HasBackCover)
                {
                    if (_specialPagesServices.HasInsert)
                    {
                        if (_specialPagesServices.HasException)
                        {
                            return "SpecialPages_256_CoversB_Inserts_Exceptions.png";
                        }
                        else
                        {
                            return "SpecialPages_256_CoversB_Inserts.png";
                        }
                    }
                    else
                    {
                        if (_specialPagesServices.HasException)
                        {
                            return "SpecialPages_256_CoversB_Exceptions.png";
                        }
                        else
                        {
                            return "SpecialPages_256_CoversB.png";
                        }

                    }
                }
                else
                {
                    // With no covers at all, the result is "SpecialPages_256_None.png" when there
                    // are also no inserts and no exceptions.
                    if (_specialPagesServices.HasInsert)
                    {
                        if (_specialPagesServices.HasException)
                        {
                            return "SpecialPages_256_Inserts_Exceptions.png";
                        }
                        else
                        {
                            return "SpecialPages_256_Inserts.png";
                        }
                    }
                    else
                    {
                        if (_specialPagesServices.HasException)
                        {
                            return "SpecialPages_256_Exceptions.png";
                        }
                        else
                        {
                            return "SpecialPages_256_None.png";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This step completes the instantiation of the tile.  panel is a WPF Panel (containing control).
        /// </summary>
        /// <param name="panel"></param>
        public override void BuildPresentation(Panel panel)
        {
            // The panel must be stored before BuildUI, which adds the template to _panel.
            this._panel = panel;

            this.BuildUI();
        }

        /// <summary>
        /// Hidden or enabled changes leave the image unchanged.
        /// </summary>
        protected override void ProcessIsHiddenChanged()
        {
        }

        protected override void ProcessIsEnabledChanged()
        {
        }
    }
}
