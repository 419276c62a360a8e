using System;
using System.Collections.Generic;
using System.Linq;

using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    /// <summary>
    /// The saved settings (presets) of the user: the list the screens show, saving the current
    /// job settings as a new preset, editing, deleting, ordering and applying presets. The
    /// presets are the items of the saved-settings store; the store entry of item n is the
    /// feature FEATURE_ID_CURRENT_SAVED_SETTING_ITEM_INDEX[n], and an entry's name, picture,
    /// mode and other properties are features in its context. The platform handler opens the
    /// dialogs and commits the store when they close.
    /// </summary>
    public abstract class SavedSettingsHandlerBase : IUIHandler, IDisposable
    {
        protected IUIServices _uiServices;
        protected IDataModelManager _dataModelManager;
        protected IPrinterPropertyBag _userProperties;

        /// <summary>
        /// Current mode (print or fax) of the settings window, or null.
        /// </summary>
        protected IOptionFeatureManager _modeFeature;

        /// <summary>
        /// The store entry being saved (a new one) or edited.
        /// </summary>
        protected FeatureIdentifierClr _currentSaveAsContext;

        /// <summary>
        /// The lists of the print and fax presets; null when they must be read from the store again.
        /// </summary>
        protected List<SavedSettingsItem> _printSavedSettingsItems;
        protected List<SavedSettingsItem> _faxSavedSettingsItems;

        /// <summary>
        /// The feature sets that the preset being saved stores.
        /// </summary>
        protected List<FeatureSetEnum> _participatingFeatureSets = new List<FeatureSetEnum>();

        /// <summary>
        /// Names edited, and names before the edit, since the manage dialog opened.
        /// </summary>
        protected List<string> _editedItem = new List<string>();
        protected List<string> _prevItem = new List<string>();

        protected SavedSettingsItem _currentItem;
        protected string _initialEditName;

        /// <summary>
        /// True while an edit has not been confirmed with OK.
        /// </summary>
        protected bool _canceledit;

        /// <summary>
        /// True while the manage dialog's changes are rolled back.
        /// </summary>
        protected bool _rollback;

        /// <summary>
        /// The other preset whose name the last IsDuplicateSavedSettingName call found.
        /// </summary>
        protected SavedSettingsItem ItemToDelete;

        private SavedSettingsOrderUtility _savedSettingsOrderUtility;
        private NameAcceleratorUtility _nameAcceleratorUtility;
        private PresetsSettingsUtility _presetsSettingsUtility;
        private EventHandler _savedSettingsChanged;

        protected SavedSettingsHandlerBase(IUIServices uiServices, IDataModelManager dataModelManager, IPrinterPropertyBag userProperties)
        {
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;
            _userProperties = userProperties;
            _modeFeature = dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_CURRENT_MODE));
        }

        /// <summary>
        /// Raised when presets were added, changed, deleted or moved.
        /// </summary>
        public event EventHandler SavedSettingsChanged
        {
            add
            {
                if (_savedSettingsChanged == null || !_savedSettingsChanged.GetInvocationList().Contains(value))
                {
                    _savedSettingsChanged += value;
                }
            }
            remove
            {
                _savedSettingsChanged -= value;
            }
        }

        public virtual bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            return true;
        }

        #region Requests from the screens

        /// <summary>
        /// "Save these settings": the platform opens the save-as dialog for the request.
        /// </summary>
        public void ProcessSaveAsRequest(ValueEnum eMode)
        {
            DoProcessSaveAsRequest(eMode);
        }

        public void EditItem(SavedSettingsItem item)
        {
            DoProcessEditRequest(item);
        }

        /// <summary>
        /// Deletes the preset from the store (the manage dialog commits the store on OK).
        /// </summary>
        public void DeleteItem(SavedSettingsItem item)
        {
            GetSavedSettingsServices().DeleteSavedSettingsInStore(item.Feature);
            GetSavedSettingsOrderUtility().DeleteItem(item);
            _printSavedSettingsItems = null;
            _faxSavedSettingsItems = null;
            NotifySavedSettingsChangedListeners();
        }

        public void MoveUp(SavedSettingsItem item)
        {
            GetSavedSettingsOrderUtility().MoveUp(item, GetSavedSettingsItems(null));
            NotifySavedSettingsChangedListeners();
        }

        public void MoveDown(SavedSettingsItem item)
        {
            GetSavedSettingsOrderUtility().MoveDown(item, GetSavedSettingsItems(null));
            NotifySavedSettingsChangedListeners();
        }

        /// <summary>
        /// Applies the one-touch preset to the job.
        /// </summary>
        public void OneTouchItemSelected(SavedSettingsItem item)
        {
            using (TransactionRefClr transaction = _uiServices.GetOpenTransactionRefClr())
            {
                GetSavedSettingsServices().LoadSavedSettingsFromStore(item.Feature);
                transaction.Close(true);
            }
        }

        /// <summary>
        /// Sets the job back to the user's default settings.
        /// </summary>
        public void ResetSettings()
        {
            using (TransactionRefClr transaction = _uiServices.GetOpenTransactionRefClr())
            {
                GetSavedSettingsServices().ResetToUserDefaultValues();
                transaction.Close(true);
            }
        }

        /// <summary>
        /// The presets of the current mode in the user's order; with ValueEnum.onetouch only the
        /// one-touch presets.
        /// </summary>
        public List<SavedSettingsItem> GetSavedSettingsItems(ValueEnum? filter)
        {
            bool isFax = _modeFeature != null && _modeFeature.IsSupported() && _modeFeature.GetCurrentValue() == ValueEnum.VALUE_ENUM_MODE_FAX;
            if (_printSavedSettingsItems == null || _faxSavedSettingsItems == null)
            {
                List<SavedSettingsItem> items = ReadSavedSettingsItemsFromStore();
                _faxSavedSettingsItems = items.Where(item => item.Mode == ValueEnum.VALUE_ENUM_MODE_FAX).ToList();
                _printSavedSettingsItems = items.Where(item => item.Mode != ValueEnum.VALUE_ENUM_MODE_FAX).ToList();
            }

            List<SavedSettingsItem> result = new List<SavedSettingsItem>(isFax ? _faxSavedSettingsItems : _printSavedSettingsItems);
            if (filter == ValueEnum.onetouch)
            {
                result = result.Where(item => item.IsOneTouch).ToList();
            }
            result.Sort(GetSavedSettingsOrderUtility().SortItems);
            return result;
        }

        public List<string> GetSavedSettingsNames()
        {
            return ReadSavedSettingsItemsFromStore().Select(item => item.Name).ToList();
        }

        public List<string> GetSavedSettingsNameAccelerators()
        {
            return GetNameAcceleratorUtility().GetAcceleratorList(NameAcceleratorUtility.AcceleratorType.SAVED_SETTINGS_NAME);
        }

        /// <summary>
        /// The names in store order, the order a user starts with.
        /// </summary>
        public List<string> GetInitialSavedSettingsOrder()
        {
            return GetSavedSettingsNames();
        }

        /// <summary>
        /// The feature sets that the preset being saved stores (the inclusion list changes it).
        /// </summary>
        public List<FeatureSetEnum> GetParticipatingFeatureSets()
        {
            return _participatingFeatureSets;
        }

        /// <summary>
        /// True while the administrator's configuration restricts settings, which presets cannot
        /// be saved over.
        /// </summary>
        public bool GetConfigRestrictionMessageState()
        {
            RestrictionSummaryUtility restrictionSummaryUtility = _uiServices.GetRestrictionSummaryUtility();
            return restrictionSummaryUtility != null && restrictionSummaryUtility.GetRestrictionSummaries().Count > 0;
        }

        /// <summary>
        /// Summaries of the preset being edited read their values from the loaded preset.
        /// </summary>
        public ISummaryDataSource GetEditedSavedSettingsSummaryDataSource()
        {
            if (_presetsSettingsUtility == null)
            {
                _presetsSettingsUtility = new PresetsSettingsUtility(_uiServices, _dataModelManager);
            }
            return _presetsSettingsUtility;
        }

        /// <summary>
        /// The feature sets of the summary that the preset being edited stores.
        /// </summary>
        public List<FeatureSetEnum> GetFeatureSetsForEditedSavedSetting(List<FeatureSetEnum> summaryFeatureSets)
        {
            List<FeatureSetEnum> featureSets = new List<FeatureSetEnum>();
            if (_currentSaveAsContext == null)
            {
                return featureSets;
            }
            IListOfStringsFeatureManager participatingManager = _uiServices.GetFeatureManagerProvider().GetListOfStringsFeatureManager(
                new FeatureIdentifierClr(_currentSaveAsContext, new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_SAVED_SETTING_PARTICIPATING_FEATURE_SETS)));
            if (participatingManager == null || !participatingManager.IsSupported())
            {
                return featureSets;
            }
            foreach (string name in participatingManager.GetCurrentValue() ?? new List<string>())
            {
                FeatureSetEnum featureSet;
                if (Enum.TryParse(name, out featureSet) && summaryFeatureSets.Contains(featureSet) && !featureSets.Contains(featureSet))
                {
                    featureSets.Add(featureSet);
                }
            }
            return featureSets;
        }

        #endregion

        #region For the platform handler

        /// <summary>
        /// Starts saving the current settings as a new preset (with the default picture); the
        /// platform opens the save-as dialog.
        /// </summary>
        protected virtual void DoProcessSaveAsRequest(ValueEnum eMode = ValueEnum.VALUE_ENUM_MODE_PRINT)
        {
            DoProcessSaveAsRequest(DEFAULT_PRESET_IMAGE);
        }

        /// <summary>
        /// Makes a new store entry for the preset, with the picture, and takes the feature sets
        /// that differ from the defaults as the ones it stores. The save-as dialog then works in
        /// the entry's context.
        /// </summary>
        protected void DoProcessSaveAsRequest(string imageName)
        {
            _currentSaveAsContext = GetSavedSettingsServices().InitializeSavedSettingForAdd();
            SetStringOfCurrentItem(FeatureEnum.FEAT_SAVED_SETTINGS_IMAGE, imageName);

            ChangedSettingsUtility changedSettingsUtility = _uiServices.GetChangedSettingsUtility();
            _participatingFeatureSets = changedSettingsUtility != null
                ? new List<FeatureSetEnum>(changedSettingsUtility.GetNonDefaultFeatureSets())
                : new List<FeatureSetEnum>();

            EnterSaveAsContext();
        }

        /// <summary>
        /// Loads the preset for editing; the edit dialog then works in its context.
        /// </summary>
        protected virtual void DoProcessEditRequest(SavedSettingsItem item)
        {
            _currentItem = item;
            _initialEditName = item.Name;
            _prevItem.Add(item.Name);
            _canceledit = true;
            GetSavedSettingsServices().LoadSavedSettingsForEdit(item.Feature);
            _currentSaveAsContext = item.Feature;
            SetStringOfCurrentItem(FeatureEnum.FEATURE_ID_CURRENT_USER_SPECIFIED_SETTING_NAME, item.Name);
            SetStringOfCurrentItem(FeatureEnum.FEAT_SAVED_SETTINGS_IMAGE, item.ImageSource);
            EnterSaveAsContext();
        }

        /// <summary>
        /// True when another preset (not itemToIgnore) has the name; index is then its store
        /// index and ItemToDelete the preset.
        /// </summary>
        protected bool IsDuplicateSavedSettingName(string name, SavedSettingsItem itemToIgnore, ref uint index)
        {
            uint itemIndex = 0;
            foreach (SavedSettingsItem item in ReadSavedSettingsItemsFromStore())
            {
                if (string.Equals(item.Name, name, StringComparison.CurrentCultureIgnoreCase)
                    && (itemToIgnore == null || itemToIgnore.Name != item.Name))
                {
                    index = itemIndex;
                    ItemToDelete = item;
                    return true;
                }
                itemIndex++;
            }
            return false;
        }

        protected SavedSettingsOrderUtility GetSavedSettingsOrderUtility()
        {
            if (_savedSettingsOrderUtility == null)
            {
                _savedSettingsOrderUtility = new SavedSettingsOrderUtility(_uiServices, _userProperties, this);
            }
            return _savedSettingsOrderUtility;
        }

        protected NameAcceleratorUtility GetNameAcceleratorUtility()
        {
            if (_nameAcceleratorUtility == null)
            {
                _nameAcceleratorUtility = new NameAcceleratorUtility(_uiServices, _userProperties);
            }
            return _nameAcceleratorUtility;
        }

        protected void NotifySavedSettingsChangedListeners()
        {
            EventHandler handler = _savedSettingsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The participating feature sets by name, as the preset stores them.
        /// </summary>
        protected List<string> ConvertParticipatingFeatureSetsToListOfStrings()
        {
            return _participatingFeatureSets.Select(featureSet => featureSet.ToString()).ToList();
        }

        /// <summary>
        /// The feature sets the printer supports (in the current mode).
        /// </summary>
        protected List<FeatureSetEnum> GetFeatureSetsForCurrentMode()
        {
            return _uiServices.GetFeatureSetDictionary().GetAllSupportedFeatureSets();
        }

        #endregion

        private ISavedSettingsServicesClr GetSavedSettingsServices()
        {
            return _dataModelManager.GetSavedSettingsServicesClr();
        }

        private void EnterSaveAsContext()
        {
            _uiServices.GetContextTracker().EnterNonJobContext(_currentSaveAsContext);
            _uiServices.GetActionCenter().EnterNonJobContext(SAVED_SETTINGS_CONTEXT);
        }

        private void SetStringOfCurrentItem(FeatureEnum eFeature, string value)
        {
            IStringFeatureManager manager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(
                new FeatureIdentifierClr(_currentSaveAsContext, new FeatureIdentifierClr(eFeature)));
            if (manager != null && manager.IsSupported() && value != null)
            {
                manager.SetCurrentValue(value);
            }
        }

        /// <summary>
        /// The presets of the store, in store order.
        /// </summary>
        private List<SavedSettingsItem> ReadSavedSettingsItemsFromStore()
        {
            List<SavedSettingsItem> items = new List<SavedSettingsItem>();
            ISavedSettingsServicesClr services = GetSavedSettingsServices();
            for (uint index = 0; ; index++)
            {
                FeatureIdentifierClr entry = new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_CURRENT_SAVED_SETTING_ITEM_INDEX, index);
                if (!services.IsSavedSettingsInStore(entry))
                {
                    break;
                }
                items.Add(new SavedSettingsItem()
                {
                    Feature = entry,
                    Name = GetStringOfItem(entry, FeatureEnum.FEATURE_ID_CURRENT_USER_SPECIFIED_SETTING_NAME),
                    ImageSource = GetStringOfItem(entry, FeatureEnum.FEAT_SAVED_SETTINGS_IMAGE),
                    Source = GetStringOfItem(entry, FeatureEnum.FEAT_SAVED_SETTINGS_SOURCE),
                    Mode = services.GetOptionValueFromSavedSettingsItemInStore(entry, new FeatureIdentifierClr(FeatureEnum.FEAT_SAVED_SETTINGS_MODE)),
                    IsShared = services.GetOptionValueFromSavedSettingsItemInStore(entry, new FeatureIdentifierClr(FeatureEnum.FEAT_SAVED_SETTINGS_SHARED)) == ValueEnum.VALUE_ENUM_RSS_TRUE,
                    IsOneTouch = services.GetOptionValueFromSavedSettingsItemInStore(entry, new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_NWSP_SAVE_SETTING_AS_ONE_TOUCH_PRESET)) == ValueEnum.VALUE_ENUM_RSS_TRUE
                });
            }
            return items;
        }

        private string GetStringOfItem(FeatureIdentifierClr entry, FeatureEnum eFeature)
        {
            IStringFeatureManager manager = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(
                new FeatureIdentifierClr(entry, new FeatureIdentifierClr(eFeature)));
            return (manager != null && manager.IsSupported()) ? manager.GetCurrentValue() : "";
        }

        public virtual void Dispose()
        {
            _savedSettingsChanged = null;
        }

        private const string DEFAULT_PRESET_IMAGE = "Presets_24_Default.png";
        private const string SAVED_SETTINGS_CONTEXT = "SAVED_SETTINGS";
    }
}
