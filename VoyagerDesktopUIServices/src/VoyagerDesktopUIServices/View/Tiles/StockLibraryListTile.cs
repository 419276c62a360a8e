/*
 * Shows the stock library as a sorted list that can be searched by name, and passes the user's
 * choice back to the stock library utility. BuildPresentation stores the panel and calls BuildUI.
 * BuildUI binds the template to this tile, hooks selection and library-change events, loads the
 * stocks and restores the saved selection. RetrieveStocks turns each StockDefinition into a
 * StockLibraryItem with display strings looked up through the summary lines, sorts the items and
 * filters them. The search text, expand toggles and library reloads all rebuild FilteredStockList,
 * which the view is bound to.
 */
using CoreInterop;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.ViewModel;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using VDStockLibraryListTemplate = VoyagerDesktopUIServices.View.Templates.VDStockLibraryListTemplate;

namespace VoyagerDesktopUIServices.View.Tiles
{
    internal class StockLibraryListTile : TileBase, ISummaryTile, ITile
    {
        /// <summary>
        /// Its SummaryLines are read by fixed position: 0 to 7 give size, color, type, hole
        /// punched, sides coated, coating type, uncoated finish and grain.
        /// </summary>
        private SummaryMoleculeData _data;
        /// <summary>
        /// Feature bindings used to get a display string when a value has no matching option in its
        /// summary line.
        /// </summary>
        private Dictionary<FeatureIdentifierClr, DataBindingBase> _dataBindings;
        private VDStockLibraryListTemplate _listControl;
        private ListBox _listbox;
        /// <summary>
        /// Always replaced by a new list rather than changed in place, so that the setter raises
        /// the change notification.
        /// </summary>
        private List<StockLibraryItem> _filteredStockList = new List<StockLibraryItem>();
        private string _searchContent = "";
        /// <summary>
        /// All stocks sorted by name; it is the source that ApplyFilter reads.
        /// </summary>
        private List<StockLibraryItem> _completeStockList = new List<StockLibraryItem>();

        public StockLibraryListTile(SummaryMoleculeData data, Dictionary<FeatureIdentifierClr, DataBindingBase> dataBindings, IViewModelServices viewModelServices) : base(viewModelServices)
        {
            _data = data;
            _dataBindings = dataBindings;
        }

        public List<StockLibraryItem> FilteredStockList
        {
            get { return _filteredStockList; }
            private set
            {
                _filteredStockList = value;
                OnPropertyChanged(nameof(FilteredStockList));
            }
        }

        public string SearchContent 
        { 
            get { return _searchContent; }
            set
            {
                // Setting the same text again skips the refilter and the notification.
                if(value != _searchContent)
                {
                    _searchContent = value;
                    // The refilter runs first, so the change to FilteredStockList is raised before
                    // the change to SearchContent.
                    ApplyFilter();
                    OnPropertyChanged(nameof(SearchContent));
                }
            }
        }

        /// <summary>
        /// OnSelectedItemChanged reads this property rather than the event args, so it must already
        /// hold the new selection when SelectionChanged fires.
        /// </summary>
        public StockLibraryItem CurrentlySelectedStock { get; set; }

        public void BuildUI()
        {
            _listControl = new VDStockLibraryListTemplate();
            // Bindings in the template resolve against this tile's properties, such as
            // FilteredStockList and SearchContent.
            _listControl.DataContext = this;
            _listbox = _listControl.StockListbox;
            _listbox.SelectionChanged += OnSelectedItemChanged;

            _viewModelServices.GetStockLibraryUtility().StockLibraryDataChanged += OnStockLibraryDataChanged;

            // Must run before the lookup below, because FindStockLibraryItemByName searches the
            // list that this call fills.
            RetrieveStocks();

            StockDefinition selectedStockDefinition = _viewModelServices.GetStockLibraryUtility().GetSelectedStockDefinition();
            if(selectedStockDefinition != null)
            {
                // Stays null if no loaded stock has that exact name.
                CurrentlySelectedStock = FindStockLibraryItemByName(selectedStockDefinition.StockName);
            }

            // Selects any text already in the box, so typing replaces it.
            _listControl.SearchTextBox.SelectAll();

            _panel.Children.Add(_listControl);
        }

        public void MoreOrLessButton_Click(StockLibraryItem item)
        {
            // StockLibraryItem raises no change notification, so the list is rebuilt and
            // reassigned to make the view show the new expanded state.
            item.IsExpanded = !item.IsExpanded;
            ApplyFilter();
        }

        public void ItemDoubleClick()
        {
            ActionData outAction = new ActionData();
            outAction.Request = ActionRequest.OK_OUT_OF_CURRENT_DIALOG;
            _viewModelServices.GetActionCenter().TakeAction(outAction);
        }

        public void ReEvaluate()
        {
            // this shouldn't happen.  we don't use molecules in the way the summmary tile expects
            throw new NotImplementedException("Not expecting " + nameof(StockLibraryListTile) + " to handle " + nameof(ReEvaluate) + ".");
        }

        private void RetrieveStocks()
        {
            List<StockDefinition> stockLibrary = _viewModelServices.GetStockLibraryUtility().GetStockLibrary();
            // Starts with a new list, so reloads drop the old items instead of adding duplicates.
            _completeStockList = new List<StockLibraryItem>();
            foreach (StockDefinition currStockLibraryItem in stockLibrary)
            {
                StockLibraryItem createdStockLibraryItem = CreateStockLibraryItemFromStockDefinition(currStockLibraryItem);
                _completeStockList.Add(createdStockLibraryItem);
            }
            _completeStockList.Sort();
            // Reapplies the current search text, so a reload keeps the user's filter.
            ApplyFilter();
        }

        private StockLibraryItem FindStockLibraryItemByName(string name)
        {
            foreach(StockLibraryItem currentItem in _completeStockList)
            {
                // Exact, case-sensitive match; the first item with that name is returned.
                if(currentItem.StockNameString == name)
                {
                    return currentItem;
                }
            }
            return null;
        }

        private void ApplyFilter()
        {
            List<StockLibraryItem> filteredStockLibrary = new List<StockLibraryItem>();
            foreach(StockLibraryItem currentStockItem in _completeStockList)
            {
                if (DoesStockMatchFilter(currentStockItem.StockNameString))
                {
                    filteredStockLibrary.Add(currentStockItem);
                }
            }
            FilteredStockList = filteredStockLibrary;
        }

        /// <summary>
        /// An empty search matches every stock. Otherwise the search is a case-insensitive
        /// substring test: "gloss" matches "Gloss 120" because both are upper-cased first.
        /// </summary>
        private bool DoesStockMatchFilter(string stockName)
        {
            // exclude items that don't match the search criteria.  for now, just the name.
            if(_searchContent.Length == 0)
            {
                return true;
            }
            else
            {
                return stockName.ToUpper().Contains(_searchContent.ToUpper());
            }
        }

        private void OnSelectedItemChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection leaves the utility's selected stock unchanged.
            if(CurrentlySelectedStock != null)
            {
                _viewModelServices.GetStockLibraryUtility().SetSelectedStockDefinition(CurrentlySelectedStock.Definition);
            }
        }

        private void OnStockLibraryDataChanged(object sender, EventArgs e)
        {
            // Rebuilds and refilters the lists; CurrentlySelectedStock is not looked up again
            // here.
            RetrieveStocks();
        }

        private StockLibraryItem CreateStockLibraryItemFromStockDefinition(StockDefinition definition)
        {
            StockLibraryItem workingItem = new StockLibraryItem();
            workingItem.IsExpanded = false;
            workingItem.Definition = definition;
            workingItem.StockNameString = definition.StockName;
            // The position of each summary line decides which feature's options are searched for
            // this value.
            workingItem.SizeString = GetDisplayStringForValue(definition.Size, _data.SummaryLines[0] as SummaryItemWithOptionsData);
            workingItem.ColorString = GetDisplayStringForValue(definition.Color, _data.SummaryLines[1] as SummaryItemWithOptionsData);
            workingItem.TypeString = GetDisplayStringForValue(definition.Type, _data.SummaryLines[2] as SummaryItemWithOptionsData);
            string numWeightString = definition.Weight.ToString();
            // The weight number is inserted into the GSM units resource string.
            workingItem.WeightString = string.Format(TextResources.TextResources.IDS_MEDIA_WEIGHT_UNITS_GSM, numWeightString);
            // An optional property with no value leaves its string null.
            if (definition.HolePunched.HasValue)
            {
                workingItem.HolePunchedString = GetDisplayStringForValue(definition.HolePunched.Value, _data.SummaryLines[3] as SummaryItemWithOptionsData);
            }
            if (definition.SidesCoated.HasValue)
            {
                // A sides-coated string is set only for these two values, and a coating type only
                // alongside them.
                if (definition.SidesCoated.Value == CoreInterop.FeatureValues.SIDES_COATED_UNCOATED_CURRENT_COATING_ONLY/*6981*/ || definition.SidesCoated.Value == CoreInterop.FeatureValues.SIDES_COATED_UNCOATED_CURRENT_COATING_BOTH/*6982*/)
                {
                    workingItem.SidesCoatedString = GetDisplayStringForValue(definition.SidesCoated.Value, _data.SummaryLines[4] as SummaryItemWithOptionsData);
                    if (definition.CoatingType.HasValue)
                    {
                        workingItem.CoatingTypeString = GetDisplayStringForValue(definition.CoatingType.Value, _data.SummaryLines[5] as SummaryItemWithOptionsData);
                    }
                }
            }
            if (definition.UncoatedFinish.HasValue)
            {
                // A value of NOT_APPLICABLE leaves the string null, and the grain check below does
                // the same.
                if(definition.UncoatedFinish.Value != CoreInterop.FeatureValues.NOT_APPLICABLE/*5001*/)
                {
                    workingItem.UncoatedFinishString = GetDisplayStringForValue(definition.UncoatedFinish.Value, _data.SummaryLines[6] as SummaryItemWithOptionsData);
                }
            }
            if(definition.Grain.HasValue)
            {
                if(definition.Grain.Value != CoreInterop.FeatureValues.NOT_APPLICABLE/*5001*/)
                {
                    workingItem.GrainString = GetDisplayStringForValue(definition.Grain.Value, _data.SummaryLines[7] as SummaryItemWithOptionsData);
                }
            }
            workingItem.DescriptionString = definition.Description;
            return workingItem;
        }

        /// <summary>
        /// Works only for summary lines of type FROM_OPTIONS; any other type returns an empty
        /// string. It first looks for the first option whose ValueEnum matches, refreshes that
        /// option's display string through the string request manager, and returns it. If no option
        /// matches, it asks the option binding registered for the line's feature. If there is no
        /// binding, or the binding is not an option binding, it returns an empty string.
        /// </summary>
        private string GetDisplayStringForValue(ObbeNo.DataModelIdsClr.ValueEnum valueEnum, SummaryItemWithOptionsData summaryItemData)
        {
            if(summaryItemData.Type == SummaryItemWithOptionsData.SummaryType.FROM_OPTIONS)
            {
                OptionData optionData = null;
                foreach (OptionData currOptionData in summaryItemData.Options)
                {
                    if(currOptionData.ValueEnum == valueEnum)
                    {
                        optionData = currOptionData;
                        break;
                    }
                }
                if(optionData != null)
                {
                    // these are from the job ticket, not serial, so we have them already.
                    _viewModelServices.GetStringRequestManager().UpdateDisplayString(optionData.DisplayData, summaryItemData.Feature, optionData.ValueEnum, DisplayContext.SUMMARY);
                    return optionData.DisplayData.DisplayString;
                }
                else
                {
                    // These are the ones from the printer.  pull from option binding
                    DataBindingBase dataBinding;
                    if(_dataBindings.TryGetValue(summaryItemData.Feature, out dataBinding))
                    {
                        OptionFeatureDataBinding optionBinding = dataBinding as OptionFeatureDataBinding;
                        ObrefenDebug.Assert(optionBinding != null);
                        // If the binding is not an option binding, this check lets the method
                        // return an empty string instead of failing on a null reference.
                        if(optionBinding != null)
                        {
                            return optionBinding.GetDisplayString(valueEnum);
                        }
                    }
                }
            }
            return "";
        }

        public override void BuildPresentation(Panel panel)
        {
            // Must be set before BuildUI, which adds the list control to _panel.
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (IsHidden)
            {
                _listControl.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                _listControl.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public override bool IsValid()
        {
            // Before the UI is built there is no list to check, so the tile reports itself valid.
            if (_listControl == null)
            {
                return true;
            }
            // After the UI is built, the tile is valid only while a row is selected; SelectedIndex
            // is -1 when none is.
            return (_listbox.SelectedIndex >= 0);
        }

        /// <summary>
        /// Enabled-state changes have no effect on this tile.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {
        }
    }
}
