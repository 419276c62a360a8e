/*
 * Keeps an in-memory copy of the printer's stock library and, for the stock library dialog, a
 * stock choice per context. The copy maps each position in the data model's stock library list to
 * a StockDefinition built from that entry's media sheet features. It is rebuilt from scratch when
 * the observed stock library feature changes, and StockLibraryDataChanged subscribers are notified
 * afterwards. The chosen stock is kept only in a dictionary keyed by the non-job context, never in
 * the data model. Opening the dialog loads the library if needed and drops a choice that no longer
 * matches the live sheet. OK applies the choice through UseStockFromLibrary.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.ObserverEnumsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Data;
using CoreInterop;
using System.Windows.Input;

namespace VoyagerDesktopUIServices.ViewModel
{
    /// <summary>
    /// Holds one stock's name and media metadata as read from the data model. The nullable
    /// properties stay null when the data model gave no value for them.
    /// </summary>
    public class StockDefinition
    {
        public StockDefinition(string name)
        {
            StockName = name;
        }

        public string StockName { get; set; }
        public ValueEnum Size { get; set; }
        public ValueEnum Type { get; set; }
        public ValueEnum Color { get; set; }
        public Nullable<int> Weight { get; set; }
        public ValueEnum? HolePunched { get; set; }
        public ValueEnum? SidesCoated { get; set; }
        public ValueEnum? CoatingType { get; set; }
        public ValueEnum? UncoatedFinish { get; set; }
        public ValueEnum? Grain { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Compares every property, including the name and description text. Nullable properties
        /// match when both are null and differ when only one is null. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static bool AreEquivalent(StockDefinition s1, StockDefinition s2)
        {
            if (s1.StockName != s2.StockName)
                return false;

            if (s1.Size != s2.Size)
                return false;

            if (s1.Type != s2.Type)
                return false;

            if (s1.Color != s2.Color)
                return false;

            if (s1.Weight != s2.Weight)
                return false;

            if (s1.HolePunched != s2.HolePunched)
                return false;

            if (s1.SidesCoated != s2.SidesCoated)
                return false;

            if (s1.CoatingType != s2.CoatingType)
                return false;

            if (s1.UncoatedFinish != s2.UncoatedFinish)
                return false;

            if (s1.Grain != s2.Grain)
                return false;

            if (s1.Description != s2.Description)
                return false;

            return true;
        }
    }

    public class StockLibraryUtility : IVDDialogListener, IActionTaker, IDisposable
    {
        /// <summary>
        /// Sentinel index meaning no stock is chosen for a context. The lookups below also return
        /// it when they find nothing.
        /// </summary>
        private static uint NO_SELECTED_STOCK_INDEX = 737373;

        /// <summary>
        /// Backing delegate for StockLibraryDataChanged, raised after each rebuild of the stock
        /// cache.
        /// </summary>
        private EventHandler _stockLibraryDataChanged = null;

        private UIServices _uiServices = null;
        private IDataModelManager _dataModelManager = null;
        private FeatureChangeObserverClr _stockLibraryCollectionObserver;
        private EventObserverClr _noJvmEventObserver;

        /// <summary>
        /// Null until the first LoadStockDefinitions call, and IsStockLibraryLoaded uses that null
        /// as its flag. Keys are positions in the stock library list and can have gaps.
        /// </summary>
        private Dictionary<uint, StockDefinition> _stockDefinitions = null;
        /// <summary>
        /// Chosen stock index per non-job context. The ground feature path stands in for a null
        /// context, and an entry can hold the sentinel after its choice is cleared.
        /// </summary>
        private Dictionary<FeatureIdentifierClr, uint> _selectedStocks = new Dictionary<FeatureIdentifierClr, uint>();

        public StockLibraryUtility(IDataModelManager dataModelManager, UIServices uiServices)
        {
            _dataModelManager = dataModelManager;
            _uiServices = uiServices;
            // Registers for the stock library dialog by its id, so DialogIsOpening and
            // UserClickedOk are called for that dialog.
            _uiServices.GetDialogManager().AddDialogListener("stock-library-dialog", this);

            // Observes STOCK_LIBRARY under DATAPLAN_STOCK_LIBRARY at high priority, and the
            // callback rebuilds the cache.
            _stockLibraryCollectionObserver = _dataModelManager.RegisterCurrentValueChangeObserver(OnStockLibraryCollectionChange,
                                                                                                 new FeatureIdentifierClr(FeatureEnum.DATAPLAN_STOCK_LIBRARY, FeatureEnum.STOCK_LIBRARY),
                                                                                                 ObserverPriorityEnum.EXTERNAL_HIGH_PRIORITY);

            _noJvmEventObserver = _dataModelManager.RegisterForEvent(ProcessNoJvmEvent,
                                                                    EventEnum.EVENT_NO_JVM_ACTIVE_ALERT,
                                                                    ObserverPriorityEnum.EXTERNAL_MEDIUM_PRIORITY);
            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.REFRESH_STOCK_LIBRARY, this);
        }

        #region IStockLibraryUtility Implementation
        public event EventHandler StockLibraryDataChanged
        {
            add
            {
                // A handler already in the invocation list is not added again, so subscribing the
                // same handler twice still gives one call per event. Delegates count as equal when
                // they have the same target and method.
                if ((_stockLibraryDataChanged == null) || !_stockLibraryDataChanged.GetInvocationList().Contains(value))
                {
                    _stockLibraryDataChanged += value;
                }
            }
            remove
            {
                _stockLibraryDataChanged -= value;
            }
        }

        public bool IsStockLibrarySupported()
        {
            return _dataModelManager.GetStockLibraryServicesClr().IsStockLibrarySupported();
        }

        /// <summary>
        /// Returns a new list that holds the same objects as the cache, so
        /// GetIndexForStockDefinition can find them later. Needs the cache to have been loaded.
        /// </summary>
        public List<StockDefinition> GetStockLibrary()
        {
            List<StockDefinition> stocks = new List<StockDefinition>();
            foreach (var kvp in _stockDefinitions)
            {
                stocks.Add(kvp.Value);
            }

            return stocks;
        }

        /// <summary>
        /// With no choice for the current context, this looks up the sentinel as a key, which gives
        /// null unless the cache holds an entry under that number.
        /// </summary>
        public StockDefinition GetStockDefinition()
        {
            return GetStockDefinition(GetSelectedStockIndexForCurrentContext());
        }

        public StockDefinition GetStockDefinition(uint index)
        {
            StockDefinition definition;
            if (_stockDefinitions.TryGetValue(index, out definition))
            {
                return definition;
            }

            return null;
        }

        /// <summary>
        /// Checks for the sentinel before touching the cache, so with no choice it returns null
        /// even before the library is loaded.
        /// </summary>
        public StockDefinition GetSelectedStockDefinition()
        {
            if (GetSelectedStockIndexForCurrentContext() != NO_SELECTED_STOCK_INDEX)
            {
                return GetStockDefinition();
            }

            return null;
        }

        public void SetSelectedStockDefinition(uint index)
        {
            SetSelectedStockIndexForCurrentContext(index);
        }

        /// <summary>
        /// The match is by reference. A definition not taken from the current cache, such as an
        /// equal copy or one from before the last rebuild, maps to the sentinel and clears this
        /// context's choice.
        /// </summary>
        public void SetSelectedStockDefinition(StockDefinition definition)
        {
            SetSelectedStockDefinition(GetIndexForStockDefinition(definition));
        }
        #endregion

        #region Data Model Callbacks
        /// <summary>
        /// Both parameters are ignored, and the alert is opened through the action center with an
        /// OPEN_DIALOG request.
        /// </summary>
        public void ProcessNoJvmEvent(EventEnum eEvent, ObserverPriorityEnum ePriority)
        {
            // Display the No Jre alert dialog 
            ActionData action = new ActionData();
            action.Dialog = "no-jre-alert";
            action.Request = ActionRequest.OPEN_DIALOG;
            _uiServices.GetActionCenter().TakeAction(action);
        }

        private void OnStockLibraryCollectionChange(IList<FeatureChangeNotificationClr> notifications, ObserverPriorityEnum priority)
        {
            // The notifications aren't inspected and the whole cache is rebuilt. Stored choices
            // stay as they are until the next dialog opening checks them.
            LoadStockDefinitions();

            if ( null != _stockLibraryDataChanged )
            {
                _stockLibraryDataChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Private Methods
        private void LoadStockDefinitions()
        {
            // A new dictionary replaces the old one, so entries from an earlier load never remain.
            _stockDefinitions = new Dictionary<uint, StockDefinition>();

            uint numStocks = 0;
            FeatureIdentifierClr name = new FeatureIdentifierClr(FeatureEnum.DATAPLAN_STOCK_LIBRARY);
            using (ListOfValuesRefClr libraryLovClr = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(name) as ListOfValuesRefClr)
            {
                // Only the count is read here, and the using block releases the reference before
                // the entries are read one by one.
                numStocks = libraryLovClr.GetNumberOfListOfValuesItems();
            }

            if ( numStocks > 0 )
            {
                for (uint lIndex = 0; lIndex < numStocks; lIndex++)
                {
                    FeatureIdentifierClr context = new FeatureIdentifierClr(FeatureEnum.DATAPLAN_STOCK_LIBRARY, lIndex);
                    // An entry whose name has no option manager yields null and is skipped, which
                    // leaves a gap. For example, with three entries and the second one unnamed,
                    // the keys are 0 and 2.
                    StockDefinition definition = GetStockDefinitionFromContext(context);

                    if (definition != null)
                    {
                        _stockDefinitions.Add(lIndex, definition);
                    }
                }
            }
        }

        private string GetDisplayStringForOptionFeature(FeatureIdentifierClr feature)
        {
            // Reads through the UI services' feature manager provider, while the value helpers
            // below read through the data model manager's provider.
            IOptionFeatureManager option = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(feature);
            if (option != null)
            {
                return option.GetDisplayStringForValue(option.GetCurrentValue());
            }

            return null;
        }

        private bool IsStockLibraryLoaded()
        {
            // The cache is only ever replaced by a new dictionary and never set back to null, so
            // once loaded it stays loaded.
            return _stockDefinitions != null;
        }

        // Stock selection is a non-data model thing, so must be handled manually.  However, due to DPTU caching
        // changes to the stock library change an underlying data model feature.  Subsequently, consumers
        // (including us) must be notified about the feature changes.  When this happens it's necessary to update
        // the stock index because the previously selected index may no longer be meaningful.
        private void UpdateSelectedStockIndex()
        {
            // Do nothing if no stock has been selected.
            if (GetSelectedStockIndexForCurrentContext() == NO_SELECTED_STOCK_INDEX)
                return;

            // Determine if the selected stock is in a different state.  If it isn't,
            // then we can just stop here.
            // Order of operation: Load the "unselected" stock because it's essentially free to do so.
            StockDefinition liveStock = GetStockDefinitionFromContext(_uiServices.GetContextTracker().GetNonJobContext());
            // A null result from either lookup is treated as a mismatch.
            StockDefinition viewedStock = GetStockDefinitionFromContext(new FeatureIdentifierClr(FeatureEnum.DATAPLAN_STOCK_LIBRARY, GetSelectedStockIndexForCurrentContext()));

            // Example: with index 2 chosen, the live sheet read under the non-job context is
            // compared property by property with library entry 2, read fresh from the data model
            // rather than from the cache. If a reload put a stock with a different weight at
            // position 2, the two differ and the choice is cleared below.
            if (liveStock != null && viewedStock != null && StockDefinition.AreEquivalent(liveStock, viewedStock))
                return;

            // resetting to 'Live Stock' means selecting <737373> "no" stock.
            SetSelectedStockIndexForCurrentContext(NO_SELECTED_STOCK_INDEX);
        }

        /// <summary>
        /// Builds a definition from the media sheet features below the context, or from the bare
        /// media sheet path when the context is null. The name is read first and decides the
        /// outcome: without it the method returns null. Size falls back to the default paper size.
        /// Type, Color and Weight keep their initial values when no value comes back. The other
        /// optional properties stay null when there is no option manager. Description is the
        /// display string of an option's current value, not a string feature.
        /// </summary>
        private StockDefinition GetStockDefinitionFromContext(FeatureIdentifierClr context)
        {
            FeatureIdentifierClr mediaFeature = new FeatureIdentifierClr(FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_NAME);
            FeatureIdentifierClr compound = context == null ? mediaFeature : new FeatureIdentifierClr(context, mediaFeature);
            string displayName = GetDisplayStringForOptionFeature(compound);
            if (displayName == null)
            {
                return null;
            }

            StockDefinition stockDefinition = new StockDefinition(displayName);
            ValueEnum? lSheetSizeValue = GetCurrentValueForOptionFeature(context,
                                                                            new FeatureIdentifierClr(FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_META_DATA_SIZE));

            if (lSheetSizeValue.HasValue)
            {
                stockDefinition.Size = (ValueEnum)lSheetSizeValue;
            }
            else
            {
                stockDefinition.Size = ValueEnum.VALUE_INJ_DEFAULT_PAPER_SIZE_ENUM;
            }

            lSheetSizeValue = GetCurrentValueForOptionFeature(context,
                                                                            new FeatureIdentifierClr(FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_META_DATA_MEDIA_TYPE));
            if (lSheetSizeValue.HasValue)
            {
                stockDefinition.Type = (ValueEnum)lSheetSizeValue;
            }

            lSheetSizeValue = GetCurrentValueForOptionFeature(context,
                                                                            new FeatureIdentifierClr(FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_META_DATA_COLOR));
            if (lSheetSizeValue.HasValue)
            {
                stockDefinition.Color = (ValueEnum)lSheetSizeValue;
            }

            Nullable<int> weightValue = GetCurrentValueForIntegerFeature(context,
                                                                            new FeatureIdentifierClr(FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_META_DATA_WEIGHT));
            if (weightValue.HasValue)
            {
                stockDefinition.Weight = (int)weightValue;
            }

            stockDefinition.HolePunched = GetCurrentValueForOptionFeature(context,
                                                                            new FeatureIdentifierClr(FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_META_DATA_HOLE_PUNCHED));
            stockDefinition.SidesCoated = GetCurrentValueForOptionFeature(context,
                                                                            new FeatureIdentifierClr(FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_META_DATA_COATED_SIDES));
            stockDefinition.CoatingType = GetCurrentValueForOptionFeature(context,
                                                                            new FeatureIdentifierClr(FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_META_DATA_COATED_TYPE));
            stockDefinition.UncoatedFinish = GetCurrentValueForOptionFeature(context,
                                                                            new FeatureIdentifierClr(FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_META_DATA_UNCOATED_FINISH));
            stockDefinition.Grain = GetCurrentValueForOptionFeature(context,
                                                                            new FeatureIdentifierClr(FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_META_DATA_GRAIN));
            stockDefinition.Description = GetCurrentValueForOptionFeatureAsString(context,
                                                                            new FeatureIdentifierClr(FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_META_DATA_DESCRIPTION));

            return stockDefinition;
        }

        /// <summary>
        /// Returns the display text of the option's current value, or null when there is no option
        /// manager at the composed path.
        /// </summary>
        private string GetCurrentValueForOptionFeatureAsString(FeatureIdentifierClr context, FeatureIdentifierClr mediaFeature)
        {
            FeatureIdentifierClr compoundPath = (context == null) ? mediaFeature : new FeatureIdentifierClr(context, mediaFeature);
            IOptionFeatureManager option = _dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(compoundPath);

            if (option != null)
            {
                ValueEnum currentValueClr = option.GetCurrentValue();
                return option.GetDisplayStringForValue(currentValueClr);
            }

            return null;
        }

        /// <summary>
        /// Null means there is no option manager at the composed path.
        /// </summary>
        private ValueEnum? GetCurrentValueForOptionFeature(FeatureIdentifierClr context, FeatureIdentifierClr mediaFeature)
        {
            FeatureIdentifierClr compoundPath = (context == null) ? mediaFeature : new FeatureIdentifierClr(context, mediaFeature);
            IOptionFeatureManager option = _dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(compoundPath);

            if (option != null)
            {
                return _dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(compoundPath).GetCurrentValue();
            }

            return null;
        }

        private Nullable<int> GetCurrentValueForIntegerFeature(FeatureIdentifierClr context, FeatureIdentifierClr mediaFeature)
        {
            FeatureIdentifierClr compoundPath = (context == null) ? mediaFeature : new FeatureIdentifierClr(context, mediaFeature);
            IIntegerFeatureManager integer = _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(compoundPath);

            if (integer != null)
            {
                return integer.GetCurrentValue();
            }

            return 0;
        }

        private string GetCurrentValueForStringFeature(FeatureIdentifierClr context, FeatureIdentifierClr mediaFeature)
        {
            FeatureIdentifierClr compoundPath = (context == null) ? mediaFeature : new FeatureIdentifierClr(context, mediaFeature);
            IStringFeatureManager stringManager = _dataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(compoundPath);

            if (stringManager != null)
            {
                return stringManager.GetCurrentValue();
            }

            return null;
        }

        /// <summary>
        /// Linear search by reference. The key it finds is the stock's position in the library
        /// list.
        /// </summary>
        private uint GetIndexForStockDefinition(StockDefinition definition)
        {
            // stock index is the index in the stock library feature list.
            foreach (var kvp in _stockDefinitions)
            {
                if (kvp.Value == definition)
                {
                    return kvp.Key;
                }
            }

            return NO_SELECTED_STOCK_INDEX;
        }

        /// <summary>
        /// Returns the sentinel both when this context has no entry and when its entry holds the
        /// sentinel.
        /// </summary>
        private uint GetSelectedStockIndexForCurrentContext()
        {
            uint stockIndex = NO_SELECTED_STOCK_INDEX;

            // Track selected stock library value by process context.  The value should only be used by the process
            // pertaining to the same context.  If we were to allow global tracking, then other extensions or desktop apps
            // could change the stock used at any time.
            FeatureIdentifierClr currentContext = _uiServices.GetContextTracker().GetNonJobContext();
            // A null non-job context is stored and looked up under the ground feature path, so
            // every context without one shares a single choice.
            if (currentContext == null)
            {
                currentContext = new FeatureIdentifierClr(FeatureEnum.GROUND_FEATURE_PATH);
            }

            if (_selectedStocks.TryGetValue(currentContext, out stockIndex))
            {
                return stockIndex;
            }

            return NO_SELECTED_STOCK_INDEX;
        }

        private void SetSelectedStockIndexForCurrentContext(uint index)
        {
            // Because stock selection is a non-data model thing, it must be handled manually.
            // note other extensions processes on this machine can change _selectedIndex without affecting our value.
            FeatureIdentifierClr currentContext = _uiServices.GetContextTracker().GetNonJobContext();
            if (currentContext == null)
            {
                currentContext = new FeatureIdentifierClr(FeatureEnum.GROUND_FEATURE_PATH);
            }

            // Removing and then adding replaces any earlier choice for this context. Storing the
            // sentinel is how a choice is cleared.
            if (_selectedStocks.ContainsKey(currentContext))
            {
                _selectedStocks.Remove(currentContext);
            }

            _selectedStocks.Add(currentContext, index);
        }
        #endregion

        #region IDialogListener
        public bool DialogIsOpening(string dialogId)
        {
            // The library is fetched only while the cache is unloaded. After that the cache
            // changes only through OnStockLibraryCollectionChange.
            if (!IsStockLibraryLoaded())
            {
                // Because retrieving the stock library from the device involes blocking
                // network operations, the UI thread should be blocked by an hourglass
                // until it finished.
                Mouse.OverrideCursor = Cursors.Wait;
                // This call blocks the UI thread until the cache or device answers, and the wait
                // cursor is cleared right after it returns.
                StockLibraryState state = (StockLibraryState)_dataModelManager.GetStockLibraryServicesClr().LoadStockLibraryFromCacheOrDevice();
                Mouse.OverrideCursor = null;

                // Any state other than in-limbo counts as loaded. In limbo the method returns
                // false and the cache stays null, so the next opening tries the load again.
                if (state != StockLibraryState.STOCK_LIBRARY_IN_LIMBO)
                {
                    LoadStockDefinitions();
                }
                else
                {
                    // Potential way to recover is to check to see if the printer is actually online.  If
                    // it is then it's possible that there is a timeout issue and you can actually retry.  If
                    // not, then we will need a special error message.
                    return false;
                }
            }

            // If there are cached stocks, it's possible that they are different than thosse that are
            // actually on device, so check if other stocks have been installed.
            UpdateSelectedStockIndex();
            return true;
        }

        public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data)
        {
        }

        public bool UserClickedOk(string dialogId)
        {
            // Because stock selection is a non-data model thing, it must be handled manually.
            uint stockIndex = GetSelectedStockIndexForCurrentContext();
            // Nothing is applied when this context has no choice, and OK is still accepted.
            if (stockIndex != NO_SELECTED_STOCK_INDEX)
            {
                FeatureIdentifierClr context = _uiServices.GetContextTracker().GetNonJobContext();
                if (context == null)
                {
                    // A null context is sent as a default-constructed identifier.
                    context = new FeatureIdentifierClr();
                }

                // The index is the stock's position in the library list, which is the same number
                // used as the cache key.
                _dataModelManager.GetStockLibraryServicesClr().UseStockFromLibrary(stockIndex, context);
            }

            return true;
        }

        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
        }

        public void DialogIsClosing(string dialogId, bool isOk)
        {
        }

        /// <summary>
        /// Returns the dialog id unchanged, so no other dialog is substituted.
        /// </summary>
        public string CalculateDialogToDisplay(string dialogId)
        {
            return dialogId;
        }
        #endregion IDialogListener

        #region IActionTaker Member
        public bool TakeAction(ActionData actionData)
        {
            // Reloads from the device while the wait cursor shows. The cache itself changes only
            // when OnStockLibraryCollectionChange runs. Other requests are ignored and still
            // return true.
            if (actionData.Request == ActionRequest.REFRESH_STOCK_LIBRARY)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                _dataModelManager.GetStockLibraryServicesClr().LoadStockLibraryFromDevice();
                Mouse.OverrideCursor = null;
            }

            return true;
        }

        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            // Disposes the two data model observers created in the constructor, each one checked
            // for null first.
            if ( null != _stockLibraryCollectionObserver )
            {
                _stockLibraryCollectionObserver.Dispose();
            }

            if ( null != _noJvmEventObserver )
            {
                _noJvmEventObserver.Dispose();
            }
        }
        #endregion

    }
}
