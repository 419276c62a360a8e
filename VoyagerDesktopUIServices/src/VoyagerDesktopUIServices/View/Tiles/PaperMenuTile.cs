/*
 * Builds the paper tile's context menu section that lists the stocks the printer reports as
 * loaded, and sends a select-loaded-stock action when the user clicks one. The constructor
 * subscribes to device status changes so each change rebuilds the menu. AddLoadedStocks creates
 * filtered menu items whose text is still empty. CompleteMenuInitialization later fills in display
 * strings, images, automation names and the selected flags, using the option helpers and the
 * current feature bindings. Property changes on features are passed to the shared
 * PaperSummaryHelper so the summary follows user input, and a media size change also rebuilds the
 * menu.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Automation;

using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;

using VoyagerDesktopUIServices.ViewModel.Data;

using CoreInterop;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Paper tile variant whose menu also offers the printer's loaded stocks; the loaded-stock
    /// state lives in the list field below and in the menu items' DataContext.
    /// </summary>
    internal class PaperMenuTile : PaperBaseTile
    {

        /// <summary>
        /// Items added by the last AddLoadedStocks call that found stocks, in menu order; stays
        /// null until then and is not reset when a later call finds none.
        /// </summary>
        private List<LoadedStockMenuItem> _loadedStockMenuItems;

        //===============//
        // CONSTRUCTOR   //
        //===============//

        public PaperMenuTile(SummaryWithMenuMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings, 
                            IViewModelServices viewModelServices) : base(data, dataBindings, viewModelServices)
        {
            // Any device status change rebuilds the menu, so the loaded-stock entries follow what
            // the printer currently reports.
            this._viewModelServices.GetBidiUtility().DeviceStatusDataChanged += new EventHandler(this.BidiDataChanged);
        }

        //==========//
        // METHODS  //
        //==========//

        protected override void CreateSummaryHelper()
        {
            // The cast throws InvalidCastException if the factory returns another helper type; the
            // same instance is also stored in TheSummaryHelper so the base class and this tile
            // share it.
            this._paperSummaryHelper = (PaperSummaryHelper)Obrefen.Printers.Extensions.Common.View.SummaryHelper.ConstructSummaryHelper(this._data.SummaryData,
                this._viewModelServices, this, this._data.Options, this._data.ActionContext);
            this.TheSummaryHelper = _paperSummaryHelper;
        }


        public override void BuildUI()
        {
            // After the base UI exists, a synthetic CurrentValue change is raised for whichever
            // media source feature is bound as an option feature, preferring the standard one.
            base.BuildUI();

            //calling OnFeaturePropertyChanged here to set the paper summary to show the loaded stocks
            if (GetBindingForFeature(FeatureEnum.MEDIA_SOURCE_STANDARD) is OptionFeatureDataBinding)
            {
                this.OnFeaturePropertyChanged(FeatureEnum.MEDIA_SOURCE_STANDARD, "CurrentValue");
            }
            else
            {
                this.OnFeaturePropertyChanged(FeatureEnum.MEDIA_SOURCE, "CurrentValue");
            }
        }


        /// <summary>
        /// Only CurrentValue changes are handled; the execution context scope only labels the work,
        /// and property ?? "" keeps the format argument non-null.
        /// </summary>
        protected override void OnFeaturePropertyChanged(FeatureEnum eFeature, string property)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.PROP_RUNLOCATION_EXTENSIONS_UI_PAPER_MENU_TILE_CLS_DATA_CHANGED_EVENT,
                "{0} for {1}", property ?? "", FeatureIdClr.GetCpssStringFromFeatureEnum(eFeature), ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "OnFeaturePropertyChanged"))
            {
                if (property == "CurrentValue")
                {
                    if (eFeature == FeatureEnum.MEDIA_SOURCE_MEDIA_SIZE)
                    {
                        // Media size decides which loaded stock counts as selected, so the menu is
                        // rebuilt when it changes.
                        this.RebuildMenu(true);
                    }

                    (this._paperSummaryHelper as PaperSummaryHelper).UpdateSummaryAfterUserInput(eFeature);

                    this.UpdateAutomationValueProperty();
                }
            }

        }

        /// <summary>
        /// Standard size and input size details swap helpers depending on whether standard size is
        /// CUSTOM; for example, with standard size CUSTOM, a lookup for MEDIA_SOURCE_STANDARD_SIZE
        /// returns the MEDIA_SOURCE_INPUT_SIZE_DETAILS helper. When a swap applies and that helper
        /// is absent, the result is false with no fallback; in every other case the feature's own
        /// helper is looked up.
        /// </summary>
        protected override bool GetOptionSubMenuHelperForFeature(FeatureEnum eFeature, out OptionSubMenuHelper helper)
        {
            if (eFeature == FeatureEnum.MEDIA_SOURCE_STANDARD_SIZE)
            {
                DataBindingBase binding = this.GetBindingForFeature(FeatureEnum.MEDIA_SOURCE_STANDARD_SIZE);
                if (binding != null)
                {
                    var optionFeatureBinding = binding as OptionFeatureDataBinding;
                    if (optionFeatureBinding.CurrentValue == ValueEnum.CUSTOM)
                    {
                        return this._optionSubMenuHelpers.TryGetValue(FeatureEnum.MEDIA_SOURCE_INPUT_SIZE_DETAILS, out helper);
                    }
                }
            }
            else if (eFeature == FeatureEnum.MEDIA_SOURCE_INPUT_SIZE_DETAILS)
            {
                DataBindingBase binding = this.GetBindingForFeature(FeatureEnum.MEDIA_SOURCE_STANDARD_SIZE);
                if (binding != null)
                {
                    var optionFeatureBinding = binding as OptionFeatureDataBinding;
                    if (optionFeatureBinding.CurrentValue != ValueEnum.CUSTOM)
                    {
                        return this._optionSubMenuHelpers.TryGetValue(FeatureEnum.MEDIA_SOURCE_STANDARD_SIZE, out helper);
                    }
                }
            }

            return this._optionSubMenuHelpers.TryGetValue(eFeature, out helper);
        }

        /// <summary>
        /// A null or empty stock list adds nothing and leaves any earlier item list in place.
        /// </summary>
        protected override void AddLoadedStocks()
        {
            var loadedStocks = this._viewModelServices.GetBidiUtility().GetLoadedStocks();

            if (loadedStocks == null || loadedStocks.Count == 0)
            {
                return;
            }

            // The list must exist before the loop because IsUniqueLoadedStock walks it for each
            // candidate.
            this._loadedStockMenuItems = new List<LoadedStockMenuItem>();
            int index = 0;

            foreach (LoadedStockData loadedStock in loadedStocks)
            {
                // A stock is shown only if it is flagged for the menu, has a non-custom size and
                // type, has a non-zero tray level, and matches no stock already added; among
                // duplicates the first one in the list wins.
                if ((loadedStock.LoadedStockOption == LoadedStockData.LoadedStockOptions.UseInLoadedStockMenu) 
                    && (loadedStock.Size != ValueEnum.CUSTOM) 
                    && (loadedStock.Type != ValueEnum.CUSTOM) 
                    && this.IsUniqueLoadedStock(loadedStock) 
                    && loadedStock.TrayLevel != 0)
                {
                    LoadedStockMenuItem item = new LoadedStockMenuItem(index, loadedStock);
                    MenuItem menuItem = new MenuItem();
                    menuItem.Header = item;
                    menuItem.DataContext = item;
                    menuItem.Click += loadedStock_Click;
                    menuItem.IsCheckable = false;

                    // Size, type and colour are still unset at this point, so
                    // CompleteMenuInitialization sets this name again once they are filled in.
                    string displayString = item.ToString();
                    // Automation names need a value at creation, even though ToString returns an
                    // empty string here.
                    menuItem.SetValue(AutomationProperties.NameProperty, displayString);

                    this._contextMenu.Items.Add(menuItem);

                    // Each stock entry is followed by its own separator.
                    Separator separator = new Separator();
                    this._contextMenu.Items.Add(separator);

                    this._loadedStockMenuItems.Add(item);
                }

                // The index advances for every stock, skipped ones included, so it stays the
                // position in the list returned by GetLoadedStocks; if stock 0 is filtered out and
                // stock 1 kept, the item's index is 1.
                index++;
            }
        }

        /// <summary>
        /// The clicked item is taken from OriginalSource, and its DataContext carries the
        /// LoadedStockMenuItem.
        /// </summary>
        private void loadedStock_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = e.OriginalSource as MenuItem;

            if (menuItem != null)
            {
                var loadedStockMenuItem = menuItem.DataContext as LoadedStockMenuItem;

                if (loadedStockMenuItem != null)
                {
                    // The summary helper is flagged for the whole action and the rebuild, so the
                    // feature changes the action causes can be told apart from ordinary user
                    // input; the flag is cleared afterwards.
                    this._paperSummaryHelper.SetProcessingLoadedStockClick(true);
                    ActionData actionData = new ActionData();
                    actionData.Request = ActionRequest.SELECT_LOADED_STOCK;
                    actionData.Index = loadedStockMenuItem.Index;
                    actionData.Param = loadedStockMenuItem.Data;
                    this._viewModelServices.GetActionCenter().TakeAction(actionData);
                    this.RebuildMenu(true);
                    this._paperSummaryHelper.SetProcessingLoadedStockClick(false);
                }
            }
        }

        /// <summary>
        /// Two stocks are duplicates when size, type and colour are all equal; two stocks with no
        /// colour count as equal on colour.
        /// </summary>
        private bool IsUniqueLoadedStock(LoadedStockData loadedStockToTest)
        {
            foreach (LoadedStockMenuItem loadedStockMenuItem in this._loadedStockMenuItems)
            {
                if (loadedStockToTest.Size == loadedStockMenuItem.Data.Size &&
                    loadedStockToTest.Type == loadedStockMenuItem.Data.Type &&
                    loadedStockToTest.Color == loadedStockMenuItem.Data.Color)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Does nothing until AddLoadedStocks has created items. Display strings come from the
        /// option helpers and may be null when no helper exists; Color is left unset for stocks
        /// without a colour.
        /// </summary>
        protected override void CompleteMenuInitialization()
        {
            if (_loadedStockMenuItems != null)
            {
                foreach (LoadedStockMenuItem loadedStockMenuItem in _loadedStockMenuItems)
                {
                    loadedStockMenuItem.Size = GetAttributeDisplayString(FeatureEnum.MEDIA_SOURCE_STANDARD_SIZE, loadedStockMenuItem.Data.Size);
                    loadedStockMenuItem.Type = GetAttributeDisplayString(FeatureEnum.MEDIA_SOURCE_MEDIA_TYPE, loadedStockMenuItem.Data.Type);

                    if (loadedStockMenuItem.Data.Color.HasValue)
                    {
                        loadedStockMenuItem.Color = GetAttributeDisplayString(FeatureEnum.MEDIA_SOURCE_MEDIA_COLOR, loadedStockMenuItem.Data.Color.Value);
                    }

                    this.SetImageDataForLoadedStock(loadedStockMenuItem);
                }

                // Automation names are set again now that ToString has text, and only for menu
                // entries whose DataContext is a loaded stock, which skips the separators.
                foreach (object menuEntry in this._contextMenu.Items)
                {
                    MenuItem stockMenuItem = menuEntry as MenuItem;
                    LoadedStockMenuItem stockItem = stockMenuItem != null ? stockMenuItem.DataContext as LoadedStockMenuItem : null;
                    if (stockItem != null)
                    {
                        stockMenuItem.SetValue(AutomationProperties.NameProperty, stockItem.ToString());
                    }
                }

                this.SetSelectedFlagsOnLoadedStock();
            }
        }

        /// <summary>
        /// A stock is selected when its size matches MEDIA_SOURCE_MEDIA_SIZE and its type matches
        /// MEDIA_SOURCE_MEDIA_TYPE; colour is checked only when the stock has one. This replaces
        /// the true value set by the constructor.
        /// </summary>
        private void SetSelectedFlagsOnLoadedStock()
        {
            if (this._loadedStockMenuItems == null)
            {
                return;
            }

            foreach (LoadedStockMenuItem loadedStockMenuItem in this._loadedStockMenuItems)
            {
                bool selected = true;

                if (!this.DoesLoadedStockValueMatch(loadedStockMenuItem.Data.Size, FeatureEnum.MEDIA_SOURCE_MEDIA_SIZE))
                {
                    selected = false;
                }

                if (!this.DoesLoadedStockValueMatch(loadedStockMenuItem.Data.Type, FeatureEnum.MEDIA_SOURCE_MEDIA_TYPE))
                {
                    selected = false;
                }

                if (loadedStockMenuItem.Data.Color.HasValue)
                {
                    if (!this.DoesLoadedStockValueMatch(loadedStockMenuItem.Data.Color.Value, FeatureEnum.MEDIA_SOURCE_MEDIA_COLOR))
                    {
                        selected = false;
                    }
                }

                loadedStockMenuItem.IsSelected = selected;
            }
        }

        /// <summary>
        /// A missing binding counts as no match, so that stock is shown as not selected.
        /// </summary>
        private bool DoesLoadedStockValueMatch(ValueEnum loadedStockValue, FeatureEnum feature)
        {
            var binding = GetBindingForFeature(feature);

            if (binding != null)
            {
                var optionBinding = binding as OptionFeatureDataBinding;
                return optionBinding.CurrentValue == loadedStockValue;
            }

            return false;
        }

        /// <summary>
        /// Returns null when no helper is found; ToString then skips that part.
        /// </summary>
        private string GetAttributeDisplayString(FeatureEnum feature, ValueEnum value)
        {
            OptionSubMenuHelper optionSubMenuHelper;
            if (this.GetOptionSubMenuHelperForFeature(feature, out optionSubMenuHelper))
            {
                return optionSubMenuHelper.GetDisplayStringForValue(value);
            }

            return null;
        }


        private void BidiDataChanged(object sender, EventArgs e)
        {
            this.RebuildMenu(true);
        }



        /// <summary>
        /// A coloured stock uses the base image of its colour option from the media colour summary
        /// item, and BaseImage stays unset if no option matches; a stock with no colour gets the
        /// white base. The type option's image becomes the overlay after CorrectOverlayImage
        /// adjusts it for the colour.
        /// </summary>
        private void SetImageDataForLoadedStock(LoadedStockMenuItem menuItem)
        {
            SummaryItemData summaryItemData;
            SummaryItemWithOptionsData summaryItemWithOptionsData;
            String baseImagePath;
            BitmapImage baseImage;

            //load mimic image data
            bool isColor = false;
            ValueEnum color = ValueEnum.UNKNOWN_VALUE;
            if (menuItem.Data.Color.HasValue)
            {
                isColor = true;
                color = menuItem.Data.Color.Value;

                //find the color base image for this loaded stock
                summaryItemData = this._data.SummaryData.GetSummaryItemDataForFeature(FeatureEnum.MEDIA_SOURCE_MEDIA_COLOR);
                ObrefenDebug.Assert(summaryItemData != null, "", "summaryItemData != null");

                summaryItemWithOptionsData = summaryItemData as SummaryItemWithOptionsData;
                ObrefenDebug.Assert(summaryItemWithOptionsData != null, "", "summaryItemWithOptionsData != null");

                var colorImageData = FindOptionImage(color, summaryItemWithOptionsData.Options);

                if (colorImageData != null)
                {
                    baseImagePath = ImageData.GetImagePath(colorImageData.Source);
                    baseImage = new BitmapImage(new Uri(baseImagePath, UriKind.Relative));
                    menuItem.BaseImage = baseImage;
                }
            }
            else
            {
                //color not selected, file may not have a color base so just use white as a default
                isColor = false;

                baseImagePath = ImageData.GetImagePath("Paper_24_Mimic_BASE_White.png");
                baseImage = new BitmapImage(new Uri(baseImagePath, UriKind.Relative));
                menuItem.BaseImage = baseImage;
            }

            //find the overlay image for this loaded stock
            summaryItemData = this._data.SummaryData.GetSummaryItemDataForFeature(FeatureEnum.MEDIA_SOURCE_MEDIA_TYPE);
            ObrefenDebug.Assert(summaryItemData != null, "", "summaryItemData != null");

            summaryItemWithOptionsData = summaryItemData as SummaryItemWithOptionsData;
            ObrefenDebug.Assert(summaryItemWithOptionsData != null, "", "summaryItemWithOptionsData != null");

            var overlayImageData = FindOptionImage(menuItem.Data.Type, summaryItemWithOptionsData.Options);

            // Default of no overlay and no base removal, used when the type has no option image.
            var overlayInformation = Tuple.Create<ImageData, bool>(overlayImageData, false);

            if (overlayImageData != null)
            {
                overlayInformation = PaperBaseSummaryHelper.CorrectOverlayImage(this._viewModelServices, overlayImageData, color, isColor);

                // When CorrectOverlayImage sets its second flag, the overlay replaces the base
                // image entirely.
                if (overlayInformation.Item2)
                {
                    menuItem.BaseImage = null;
                }
            }

            if (overlayInformation.Item1 != null)
            {
                String overlayImagePath = ImageData.GetImagePath(overlayInformation.Item1.Source);
                BitmapImage overlayImage = new BitmapImage(new Uri(overlayImagePath, UriKind.Relative));
                menuItem.OverlayImage = overlayImage;
            }
        }

        /// <summary>
        /// Returns the image of the first option whose value equals currentValue, or null when none
        /// does.
        /// </summary>
        protected ImageData FindOptionImage(ValueEnum currentValue, List<OptionData> options)
        {
            foreach (var option in options)
            {
                if (option.ValueEnum == currentValue)
                {
                    return option.Image;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Holds one loaded stock entry for display: the source data and list index used by the select
    /// action, display strings, the two mimic images, and a selected flag.
    /// </summary>
    public class LoadedStockMenuItem
    {
        public LoadedStockMenuItem(int index, LoadedStockData data)
        {
            Data = data;
            Index = index;
            // Starts selected until SetSelectedFlagsOnLoadedStock evaluates it.
            IsSelected = true;
        }
        public LoadedStockData Data { get; set; }

        public int Index { get; set; }

        public string Size { get; set; }
        public string Type { get; set; }
        public string Color { get; set; }

        public BitmapImage BaseImage { get; set; }

        public BitmapImage OverlayImage { get; set; }

        public bool IsSelected { get; set; }

        /// <summary>
        /// Joins the non-empty parts in the order size, colour, type with spaces; for example, Size
        /// "A4", no Color and Type "Plain" give "A4 Plain". With an empty Size the result starts
        /// with a space, and with all parts empty it is "".
        /// </summary>
        public override string ToString()
        {
            string returnString = "";
            if (!String.IsNullOrEmpty(this.Size))
            {
                returnString = this.Size;
            }
            if (!String.IsNullOrEmpty(this.Color))
            {
                returnString = returnString + " " + this.Color;
            }
            if (!String.IsNullOrEmpty(this.Type))
            {
                returnString = returnString + " " + this.Type;
            }

            return returnString;
        }
    }
}
