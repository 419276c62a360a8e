using System;
using System.Collections.Generic;
using System.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Utility
{
    /// <summary>
    /// The purpose of this utility is to manage the identification of features which are non-default.  It optimizes
    /// processing by monitoring the changes to features and only examines them when they change.  This way, we're not
    /// constantly needing to traverse feature sets to determine which features are non-default.
    /// </summary>
    public class ChangedSettingsUtility : ISummaryDataSource
    {
        #region private data

        /// <summary>Private list of FeatureManagers which contain a currently non-default value.</summary>
        private List<IFeatureManager> _nonDefaultedFeatureManagers = new List<IFeatureManager>();

        /// <summary>Interface to determine if a feature set has changed over its default values in other ways than are automatically
        ///          determined by the non-default feature managers.</summary>
        private Dictionary<FeatureSetEnum, IFeatureSetChangedDeterminer> _featureSetDeterminers =
            new Dictionary<FeatureSetEnum, IFeatureSetChangedDeterminer>();

        /// <summary>Private member to support the delegate propery for notifying changes.</summary>
        private EventHandler _CurrentValuesChanged;

        /// <summary>Flag indicating whether this utility has been initialized with all features of interest and
        ///          defaulted value states.</summary>
        private bool _isInitialized;

        /// <summary>Private reference to the uiServices object passed into this object.</summary>
        private IUIServices _uiServices;

        /// <summary>Private reference to the _featureManagerProvider object passed into this object.</summary>
        private IFeatureManagerProvider _featureManagerProvider;

        /// <summary>Private reference to the _dataModelManager object passed into this object.</summary>
        private IDataModelManager _dataModelManager;

        #endregion

        // ===================================================== public methods, accessors and properties ======================================================

        #region public methods

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="uiServices">Interface to services providing object for developing the UI.</param>
        /// <param name="dataModelManager">Interface to the DataModelManager maintaining the data model.</param>
        public ChangedSettingsUtility(IUIServices uiServices, IDataModelManager dataModelManager)
        {
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;
            _featureManagerProvider = _uiServices.GetFeatureManagerProvider();
        }

        /// <summary>
        /// Event raised when the non-default state of the tracked settings may have changed.  Registering a handler
        /// initializes the utility if it has not been initialized yet.
        /// </summary>
        public event EventHandler CurrentValuesChanged
        {
            add
            {
                // Initialization is lazy: the first subscriber triggers the scan and the hookup of
                // feature manager listeners, so nothing is tracked until someone listens or
                // queries.
                if (!_isInitialized)
                {
                    Initialize();
                }

                // Registering the same handler twice is ignored, so one subscriber is never
                // notified twice per change; removal has no such check and removing an
                // unregistered handler is a no-op.
                if (_CurrentValuesChanged == null || !_CurrentValuesChanged.GetInvocationList().Contains(value))
                {
                    _CurrentValuesChanged += value;
                }
            }
            remove { _CurrentValuesChanged -= value; }
        }

        /// <summary>
        /// Returns a list of feature sets with non-default values.
        /// </summary>
        /// <returns>List of feature sets with non-default values.</returns>
        public List<FeatureSetEnum> GetNonDefaultFeatureSets()
        {
            // Queries may arrive before any subscriber, so the tracked list is built here as well;
            // otherwise it would be empty and every feature set would look defaulted.
            if (!_isInitialized)
            {
                Initialize();
            }

            List<FeatureSetEnum> nonDefaultFeatureSets = new List<FeatureSetEnum>();

            // First do a straightforward query of feature sets which are non-default as determined by feature managers previously identified
            // as producing non-default values.
            List<FeatureSetEnum> preliminaryNonDefaultFeatureSets =
                _uiServices.GetFeatureSetDictionary().GetFeatureSetsForFeatures(GetNonDefaultedFeaturesFromFeatureManagers(), true);

            foreach (FeatureSetEnum fs in preliminaryNonDefaultFeatureSets)
            {
                // Check to see if there's a specialized way of determining whether the feature set has a changed value.  For
                // example, the FaxRecipients feature set has data that isn't encapsulated inside any one feature manager, so
                // we need to delegate that determination to the FaxServices object.
                IFeatureSetChangedDeterminer determiner;
                
                // A registered determiner can only remove a feature set from the result, never add
                // one, because only sets already found through non-default features reach this
                // check.
                if (_featureSetDeterminers.TryGetValue(fs, out determiner))
                {
                    if (determiner.IsFeatureSetChanged(fs))
                    {
                        nonDefaultFeatureSets.Add(fs);
                    }
                }
                else
                {
                    // There's no custom determiner for this feature set, so go with the preliminary verdict.
                    nonDefaultFeatureSets.Add(fs);
                }
            }

            return nonDefaultFeatureSets;
        }

        /// <summary>
        /// Returns a list of feature sets with non-factory-default values.  This is essentially Non-EWS/Finisher-based
        /// defaulted features.
        /// </summary>
        /// <returns>List of feature sets with non-factory-default values.</returns>
        public List<FeatureSetEnum> GetNonFactoryDefaultFeatureSets()
        {
            // Unlike GetNonDefaultFeatureSets, this rescans every feature of interest on each call
            // and compares against factory defaults, so it neither needs nor uses the tracked list
            // or initialization.
            List<FeatureIdentifierClr> nonFactoryDefaultDataModelFeatures = GetNonFactoryDefaultedFeatures();
            List<FeatureSetEnum> nonDefaultFeatureSets = new List<FeatureSetEnum>();

            // First do a straightforward query of feature sets which are non-factory-default as determined by feature managers previously identified
            // as producing non-default values.
            List<FeatureSetEnum> preliminaryNonDefaultFeatureSets =
                _uiServices.GetFeatureSetDictionary().GetFeatureSetsForFeatures(nonFactoryDefaultDataModelFeatures, true);

            foreach (FeatureSetEnum fs in preliminaryNonDefaultFeatureSets)
            {
                // Check to see if there's a specialized way of determining whether the feature set has a changed value.  For
                // example, the FaxRecipients feature set has data that isn't encapsulated inside any one feature manager, so
                // we need to delegate that determination to the FaxServices object.
                IFeatureSetChangedDeterminer determiner;

                if (_featureSetDeterminers.TryGetValue(fs, out determiner))
                {
                    if (determiner.IsFeatureSetChanged(fs))
                    {
                        nonDefaultFeatureSets.Add(fs);
                    }
                }
                else
                {
                    // There's no custom determiner for this feature set, so go with the preliminary verdict.
                    nonDefaultFeatureSets.Add(fs);
                }
            }

            return nonDefaultFeatureSets;
        }

        /// <summary>
        /// Returns the list of features which have non-default values.
        /// </summary>
        /// <returns>List of feature enums with non-default values.</returns>
        public List<FeatureIdentifierClr> GetNonDefaultedFeatures()
        {
            if (!_isInitialized)
            {
                Initialize();
            }

            return GetNonDefaultedFeaturesFromFeatureManagers();
        }

        /// <summary>
        /// Provide a means for the client to instantiate a custom feature set change determiner to be used if specific features
        /// producing non-default sets can be ignored.
        /// </summary>
        /// <param name="featureSet">The feature set for whose state the supplied determiner will be called upon to manage.</param>
        /// <param name="determiner">Custom determiner object.</param>
        public void AddFeatureSetChangedDeterminer(FeatureSetEnum featureSet, IFeatureSetChangedDeterminer determiner)
        {
            // Only one determiner per feature set is allowed; in release builds a duplicate key
            // still makes Dictionary.Add throw ArgumentException.
            ObrefenDebug.Assert(!_featureSetDeterminers.ContainsKey(featureSet), "_featureSetDeterminers missing key for " + featureSet);
            _featureSetDeterminers.Add(featureSet, determiner);
        }

        /// <summary>
        /// This method supports the use case where a HostVerb needs to execute to return defaulted values and the views
        /// that have participated in the browsing of non-default settings is reset by the HostServices.OnHostVerbStarted
        /// processing
        /// </summary>
        public void ResetNonDefaultedFeatures()
        {
            // The list is rebuilt from scratch, but event subscriptions are not touched here;
            // managers hooked during Initialize keep reporting through OnCurrentValueChanged.
            _nonDefaultedFeatureManagers.Clear();
            List<FeatureIdentifierClr> featuresOfInterest = _uiServices.GetFeatureSetDictionary().GetAllFeaturesParticipatingInChangedSettingsForAllFeatureSets();

            // This switch mirrors the one in Initialize; a syntax added there without being added
            // here would be tracked at start-up but lost after a reset.
            foreach (FeatureIdentifierClr feature in featuresOfInterest)
            {
                FeatureSyntax syntax = _featureManagerProvider.GetFeatureSyntax(feature);
                switch (syntax)
                {
                    case FeatureSyntax.OPTION:
                        IOptionFeatureManager optionManager = _featureManagerProvider.GetOptionFeatureManager(feature);
                        CheckFeatureManagerForNonDefaultedValues(optionManager);
                        break;
                    case FeatureSyntax.STRING:
                    case FeatureSyntax.BYTES:
                        IStringFeatureManager stringManager = _featureManagerProvider.GetStringFeatureManager(feature);
                        CheckFeatureManagerForNonDefaultedValues(stringManager);
                        break;
                    case FeatureSyntax.BOOLEAN:
                        IBooleanFeatureManager booleanManager = _featureManagerProvider.GetBooleanFeatureManager(feature);
                        CheckFeatureManagerForNonDefaultedValues(booleanManager);
                        break;
                    case FeatureSyntax.DIMENSION:
                        IDimensionFeatureManager dimensionManager = _featureManagerProvider.GetDimensionFeatureManager(feature);
                        CheckFeatureManagerForNonDefaultedValues(dimensionManager);
                        break;
                    case FeatureSyntax.INTEGER:
                        IIntegerFeatureManager integerManager = _featureManagerProvider.GetIntegerFeatureManager(feature);
                        CheckFeatureManagerForNonDefaultedValues(integerManager);
                        break;
                    case FeatureSyntax.DATETIME:
                        IDateTimeFeatureManager dateTimeManager = _featureManagerProvider.GetDateTimeFeatureManager(feature);
                        CheckFeatureManagerForNonDefaultedValues(dateTimeManager);
                        break;
                    // Of the list-of-values features, only the advance media selection mode is
                    // tracked; any other list feature never counts as changed.
                    case FeatureSyntax.LIST_OF_VALUES:
                        // We are only tracking defaulted values for the Advance Media Selection Mode feature, so skip everything
                        // but that feature.
                        if (feature.GetLeafFeatureEnumClr() == FeatureEnum.FEAT_ADVANCE_MEDIA_SELECTION_MODE_CLR)
                        {
                            IListOfStringsFeatureManager listOfStringsManager = _featureManagerProvider.GetListOfStringsFeatureManager(feature);
                            CheckFeatureManagerForNonDefaultedValues(listOfStringsManager);
                        }

                        break;
                }
            }
        }

        #endregion

        #region private methods
        private void Initialize()
        {
            // The set of features scanned here must match the one used by
            // ResetNonDefaultedFeatures and GetNonFactoryDefaultedFeatures, or the three views of
            // "changed" disagree.
            List<FeatureIdentifierClr> featuresOfInterest = _uiServices.GetFeatureSetDictionary().GetAllFeaturesParticipatingInChangedSettingsForAllFeatureSets();

            foreach (FeatureIdentifierClr feature in featuresOfInterest)
            {
                FeatureSyntax syntax = _featureManagerProvider.GetFeatureSyntax(feature);
                switch (syntax)
                {
                    case FeatureSyntax.OPTION:
                        IOptionFeatureManager optionManager = _featureManagerProvider.GetOptionFeatureManager(feature);
                        InitializeFeatureManager(optionManager);
                        break;
                    case FeatureSyntax.STRING:
                    case FeatureSyntax.BYTES:
                        IStringFeatureManager stringManager = _featureManagerProvider.GetStringFeatureManager(feature);
                        InitializeFeatureManager(stringManager);
                        break;
                    case FeatureSyntax.BOOLEAN:
                        IBooleanFeatureManager booleanManager = _featureManagerProvider.GetBooleanFeatureManager(feature);
                        InitializeFeatureManager(booleanManager);
                        break;
                    case FeatureSyntax.DIMENSION:
                        IDimensionFeatureManager dimensionManager = _featureManagerProvider.GetDimensionFeatureManager(feature);
                        InitializeFeatureManager(dimensionManager);
                        break;
                    case FeatureSyntax.INTEGER:
                        IIntegerFeatureManager integerManager = _featureManagerProvider.GetIntegerFeatureManager(feature);
                        InitializeFeatureManager(integerManager);
                        break;
                    case FeatureSyntax.DATETIME:
                        IDateTimeFeatureManager dateTimeManager = _featureManagerProvider.GetDateTimeFeatureManager(feature);
                        InitializeFeatureManager(dateTimeManager);
                        break;
                    case FeatureSyntax.LIST_OF_VALUES:
                        // We are only tracking defaulted values for the Advance Media Selection Mode feature, so skip everything
                        // but that feature.
                        if (feature.GetLeafFeatureEnumClr() == FeatureEnum.FEAT_ADVANCE_MEDIA_SELECTION_MODE_CLR)
                        {
                            IListOfStringsFeatureManager listOfStringsManager = _featureManagerProvider.GetListOfStringsFeatureManager(feature);
                            InitializeFeatureManager(listOfStringsManager);
                        }

                        break;
                    // Resolution and range syntaxes are deliberately not tracked, so changes to
                    // such features never mark a feature set as non-default.
                    case FeatureSyntax.RESOLUTION:
                        // There is no use case for this currently.
                        break;
                    case FeatureSyntax.RANGE:
                        // There is no use case for this currently.
                        break;
                    case FeatureSyntax.RANGE_OF_DIMENSION:
                        // There is no use case for this currently.
                        break;
                }
            }

            // Include an initialization of the FEAT_AUTO_CO feature manager so that its changes are monitored as well.
            IOptionFeatureManager autoCompressionFeatureManager =
                _featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_AUTO_CO));
            // Hooking FEAT_AUTO_CO means its value changes still raise CurrentValuesChanged, even
            // though IgnoreNonDefaultOfFeature keeps it out of the non-default list.
            InitializeFeatureManager(autoCompressionFeatureManager);

            // Special pages and annotation data live outside the feature managers, so their change
            // events are forwarded to listeners directly.
            _uiServices.GetSpecialPagesServices().SpecialPagesChanged += SpecialPagesChanged;
            _uiServices.GetAnnotationService().AnnotationDataChanged += AnnotationDataChanged;

            // In order to avoid including fax recipient tasks (or "header page for all fax documents") as reasons to
            // enable the Undo/Discard button, only do this initialization if the FaxServices IsFaxSupported() indicates
            // fax is supported. This ends up requiring the listeners for fax and annotation also to be
            // done if fax is supported.
            if (_uiServices.GetFaxServices().IsFaxSupported())
            {
                _uiServices.GetFaxServices().FaxRecipientsDataChanged +=FaxDataChanged;
                _uiServices.GetAnnotationService().AnnotationFaxDataChanged += AnnotationDataChanged;
            }

            // Set last so a failure part-way through leaves the utility uninitialized and the next
            // subscriber or query retries the whole setup.
            _isInitialized = true;
        }

        // This implementation assumes interop front-end can do a query of feature values, which it can.
        private List<FeatureIdentifierClr> GetNonFactoryDefaultedFeatures()
        {
            List<FeatureIdentifierClr> nonDefaultedFeatures = new List<FeatureIdentifierClr>();
            List<FeatureIdentifierClr> featuresOfInterest = _uiServices.GetFeatureSetDictionary().GetAllFeaturesParticipatingInChangedSettingsForAllFeatureSets();

            // Every call queries every feature manager, so its cost grows with the number of
            // features of interest; callers should not invoke it in tight loops.
            foreach (FeatureIdentifierClr feature in featuresOfInterest)
            {
                FeatureSyntax syntax = _featureManagerProvider.GetFeatureSyntax(feature);
                switch (syntax)
                {
                    case FeatureSyntax.OPTION:
                        IOptionFeatureManager optionManager = _featureManagerProvider.GetOptionFeatureManager(feature);
                        // A null manager means the provider has none for this feature; such
                        // features are skipped rather than treated as changed.
                        if (optionManager != null &&
                            optionManager.IsCurrentValueDifferentFromFactoryDefaultValue() &&
                            !IgnoreNonDefaultOfFeature(optionManager.GetFeature().GetLeafFeatureEnumClr()))
                        {
                            nonDefaultedFeatures.Add(optionManager.GetFeature());
                        }

                        break;
                    case FeatureSyntax.STRING:
                    case FeatureSyntax.BYTES:
                        IStringFeatureManager stringManager = _featureManagerProvider.GetStringFeatureManager(feature);
                        if (stringManager != null &&
                            stringManager.IsCurrentValueDifferentFromFactoryDefaultValue() &&
                            !IgnoreNonDefaultOfFeature(stringManager.GetFeature().GetLeafFeatureEnumClr()))
                        {
                            nonDefaultedFeatures.Add(stringManager.GetFeature());
                        }

                        break;
                    case FeatureSyntax.BOOLEAN:
                        IBooleanFeatureManager booleanManager = _featureManagerProvider.GetBooleanFeatureManager(feature);
                        if (booleanManager != null &&
                            booleanManager.IsCurrentValueDifferentFromFactoryDefaultValue() &&
                            !IgnoreNonDefaultOfFeature(booleanManager.GetFeature().GetLeafFeatureEnumClr()))
                        {
                            nonDefaultedFeatures.Add(booleanManager.GetFeature());
                        }

                        break;
                    case FeatureSyntax.DIMENSION:
                        IDimensionFeatureManager dimensionManager = _featureManagerProvider.GetDimensionFeatureManager(feature);
                        if (dimensionManager != null &&
                            dimensionManager.IsCurrentValueDifferentFromFactoryDefaultValue() &&
                            !IgnoreNonDefaultOfFeature(dimensionManager.GetFeature().GetLeafFeatureEnumClr()))
                        {
                            nonDefaultedFeatures.Add(dimensionManager.GetFeature());
                        }

                        break;
                    case FeatureSyntax.INTEGER:
                        IIntegerFeatureManager integerManager = _featureManagerProvider.GetIntegerFeatureManager(feature);
                        if (integerManager != null &&
                            integerManager.IsCurrentValueDifferentFromFactoryDefaultValue() &&
                            !IgnoreNonDefaultOfFeature(integerManager.GetFeature().GetLeafFeatureEnumClr()))
                        {
                            nonDefaultedFeatures.Add(integerManager.GetFeature());
                        }

                        break;
                    case FeatureSyntax.DATETIME:
                        IDateTimeFeatureManager dateTimeManager = _featureManagerProvider.GetDateTimeFeatureManager(feature);
                        if (dateTimeManager != null &&
                            dateTimeManager.IsCurrentValueDifferentFromFactoryDefaultValue() &&
                            !IgnoreNonDefaultOfFeature(dateTimeManager.GetFeature().GetLeafFeatureEnumClr()))
                        {
                            nonDefaultedFeatures.Add(dateTimeManager.GetFeature());
                        }

                        break;
                    case FeatureSyntax.LIST_OF_VALUES:
                        // We are only tracking defaulted values for the Advance Media Selection Mode feature, so skip everything
                        // but that feature.
                        if (feature.GetLeafFeatureEnumClr() == FeatureEnum.FEAT_ADVANCE_MEDIA_SELECTION_MODE_CLR)
                        {
                            IListOfStringsFeatureManager listOfStringsManager = _featureManagerProvider.GetListOfStringsFeatureManager(feature);
                            if (listOfStringsManager != null &&
                                listOfStringsManager.IsCurrentValueDifferentFromFactoryDefaultValue() &&
                                !IgnoreNonDefaultOfFeature(listOfStringsManager.GetFeature().GetLeafFeatureEnumClr()))
                            {
                                nonDefaultedFeatures.Add(listOfStringsManager.GetFeature());
                            }
                        }

                        break;
                    case FeatureSyntax.RESOLUTION:
                        // There is no use case for this currently.
                        break;
                    case FeatureSyntax.RANGE:
                        // There is no use case for this currently.
                        break;
                    case FeatureSyntax.RANGE_OF_DIMENSION:
                        // There is no use case for this currently.
                        break;
                }
            }

            return nonDefaultedFeatures;
        }

        /// <summary>
        /// Initializes and notifies at most once; if already initialized, the load event is
        /// ignored.
        /// </summary>
        private void OnFeatureSetDictionaryLoaded(Object sender, EventArgs e)
        {
            if (!_isInitialized)
            {
                Initialize();
                NotifyListeners();
            }
        }

        private void FaxDataChanged(Object sender, EventArgs e)
        {
            NotifyListeners();
        }

        private void AnnotationDataChanged(Object sender, EventArgs e)
        {
            NotifyListeners();
        }

        private void SpecialPagesChanged(Object sender, EventArgs e)
        {
            NotifyListeners();
        }

        private void InitializeFeatureManager(IFeatureManager featureManager)
        {
            // Unsupported managers are neither subscribed nor tracked, so a feature that becomes
            // supported later is only picked up after a new Initialize.
            if (featureManager != null && featureManager.IsSupported())
            {
                // Initialize runs only while _isInitialized is false, which keeps this
                // subscription from being added twice to the same manager.
                featureManager.CurrentValueChanged += OnCurrentValueChanged;

                // The Contains check keeps the list free of duplicates, so each non-default
                // feature appears once in GetNonDefaultedFeatures.
                if (!_nonDefaultedFeatureManagers.Contains(featureManager) &&
                    IsCurrentValueDifferentFromDefaultValue(featureManager))
                {
                    _nonDefaultedFeatureManagers.Add(featureManager);
                }
            }
        }

        /// <summary>
        /// Same test as InitializeFeatureManager but without subscribing, because a reset must not
        /// attach a second OnCurrentValueChanged handler.
        /// </summary>
        private void CheckFeatureManagerForNonDefaultedValues(IFeatureManager featureManager)
        {
            if (featureManager != null && featureManager.IsSupported())
            {
                if (!_nonDefaultedFeatureManagers.Contains(featureManager) &&
                    IsCurrentValueDifferentFromDefaultValue(featureManager))
                {
                    _nonDefaultedFeatureManagers.Add(featureManager);
                }
            }
        }

        /// <summary>
        /// This query cleanses the feature managers value for an issue trapping their value, or can have the IsCurrentValueDifferentFromDefaultValue()
        /// return a "false" value.
        /// </summary>
        /// <param name="featureManager"></param>
        /// <returns>Return value for IsCurrentValueDifferentFromDefaultValue(), with some features excluded based on contractual implementation
        ///          rules.</returns>
        private bool IsCurrentValueDifferentFromDefaultValue(IFeatureManager featureManager)
        {
            // Every non-default test goes through this wrapper, so features in
            // IgnoreNonDefaultOfFeature never count as changed whatever their value.
            return (featureManager.IsCurrentValueDifferentFromDefaultValue() &&
                    !IgnoreNonDefaultOfFeature(featureManager.GetFeature().GetLeafFeatureEnumClr()));
        }

        /// <summary>
        /// Used to deal with FEAT_MODEL_NAME and FEAT_AUTO_CO since we want to always ignore them as non-defaulted features.
        /// </summary>
        /// <param name="featureEnum">The feature of the feature manager to ignore.</param>
        /// <returns>True if the default value test should return false.</returns>
        private bool IgnoreNonDefaultOfFeature(FeatureEnum featureEnum)
        {
            // Add a feature here to exclude it from all changed-settings results, both
            // user-default and factory-default comparisons.
            switch (featureEnum)
            {
                case FeatureEnum.FEAT_MODEL_NAME:
                    // Never check this feature since default value will always be unknown and hence cause non-default value identifiation.
                    return true;
                // We currently can't trust the value that comes for FEAT_AUTO_CO, so just assume its default.
                case FeatureEnum.FEAT_AUTO_CO:
                    return true;
                default:
                    return false;
            }
        }

        private List<FeatureIdentifierClr> GetNonDefaultedFeaturesFromFeatureManagers()
        {
            List<FeatureIdentifierClr> nonDefaultFeatures = new List<FeatureIdentifierClr>();

            // Order follows the order in which managers first became non-default, not feature set
            // order.
            foreach (IFeatureManager featureManager in _nonDefaultedFeatureManagers)
            {
                nonDefaultFeatures.Add(featureManager.GetFeature());
            }

            return nonDefaultFeatures;
        }

        private void OnCurrentValueChanged(Object sender, EventArgs e)
        {
            // Any sender that is not a feature manager trips the assert, and in release builds the
            // null then fails inside IsCurrentValueDifferentFromDefaultValue.
            IFeatureManager featureManager = sender as IFeatureManager;

            ObrefenDebug.Assert(featureManager != null, "sender expected to be an IFeatureManager");
            // The list is updated in both directions, so a value changed back to its default
            // removes the feature again without a rescan.
            if (IsCurrentValueDifferentFromDefaultValue(featureManager))
            {
                if (!_nonDefaultedFeatureManagers.Contains(featureManager))
                {
                    _nonDefaultedFeatureManagers.Add(featureManager);
                }
            }
            else if (_nonDefaultedFeatureManagers.Contains(featureManager))
            {
                _nonDefaultedFeatureManagers.Remove(featureManager);
            }

            // Listeners are notified on every value change, even when the non-default state did
            // not flip, so handlers should tolerate redundant calls.
            NotifyListeners();
        }

        private void NotifyListeners()
        {
            if (_CurrentValuesChanged != null)
            {
                // Passes null event args; handlers must not dereference e.
                _CurrentValuesChanged(this, null);
            }
        }

        #endregion

        #region ISummaryDataSource methods

        /// <summary>
        /// Returns true if a feature is post-HOFFramework supported.
        /// </summary>
        /// <param name="eFeature">Feature of interest.</param>
        /// <returns></returns>
        public bool IsFeatureSupported(FeatureEnum eFeature)
        {
            return IsFeatureSupported(new FeatureIdentifierClr(eFeature));
        }

        /// <summary>
        /// This is overloaded here to support the XAML calls.
        /// </summary>
        /// <param name="eFeature">Feature of interest</param>
        /// <returns>Option value for the feature, subject to the value filters for the particular platform.</returns>
        public ValueEnum GetOptionValue(FeatureEnum eFeature)
        {
            return GetOptionValue(new FeatureIdentifierClr(eFeature));
        }

        #endregion

        /// <summary>Returns true if the identified feature is supported, ignoring any EWSX-based filters.</summary>
        /// <param name="feature">Feature of interest.</param>
        /// <returns>True if the feature is supported, false otherwise.</returns>
        public bool IsFeatureSupported(FeatureIdentifierClr feature)
        {
            return _featureManagerProvider.IsSupported(feature);
        }

        /// <summary>Returns true if the feature is supported and given a non-system-default value.  This kind of a query has
        ///          been historically supported without regard for whether the value as been filtered.</summary>
        /// <param name="eFeature">Feature of interest.</param>
        /// <returns>True if the feature has a non-default value, including the user's defaults.</returns>
        public bool IsFeatureSpecified(FeatureEnum eFeature)
        {
            return IsFeatureSpecified(new FeatureIdentifierClr(eFeature));
        }

        /// <summary>Returns true if the feature is supported and given a non-system-default value (including what the user
        ///          has set as a default value).</summary>
        /// <param name="feature"> Feature of interest.</param>
        /// <returns>True if the feature has a non-default value, including the user's defaults.</returns>
        public bool IsFeatureSpecified(FeatureIdentifierClr feature)
        {
            ObrefenDebug.Assert(IsFeatureSupported(feature), "Unsupported feature requested in IsFeatureSpecified()");

            switch (_featureManagerProvider.GetFeatureSyntax(feature))
            {
                case FeatureSyntax.OPTION:
                    // An option counts as specified whenever its value is anything other than
                    // disabled, including the disabled value returned for a missing manager.
                    return !(GetOptionValue(feature) == ValueEnum.VALUE_DISABLED_CLR);
                case FeatureSyntax.INTEGER:
                    // These lookups assume a manager exists; a null from the provider here throws
                    // instead of reporting unspecified.
                    return _featureManagerProvider.GetIntegerFeatureManager(feature).IsSpecified();
                case FeatureSyntax.STRING:
                    return _featureManagerProvider.GetStringFeatureManager(feature).IsSpecified();
            }

            // Syntaxes other than option, integer and string fall through to true, so callers see
            // such features as specified.
            ObrefenDebug.Assert(false, "Unimplemented data type in ChangedSettingsUtility.IsFeatureSpecified()");
            return true;
        }

        /// <summary>Returns true if the feature has default value; or false if non-default value.
        ///          This accessor provides a mechanism to query for a feature whether it has default value
        ///          for not. </summary>
        /// <param name="feature">Feature of interest.</param>
        /// <returns>True if the feature has a default value, otherwise return false.</returns>
        public bool DoesFeatureHaveDefaultValue(FeatureIdentifierClr feature)
        {
            FeatureSyntax syntax = _featureManagerProvider.GetFeatureSyntax(feature);
            IFeatureManager featureManager = null;

            // Retrieve featured manager according to its feature syntax
            // Currently it supports the below syntax only
            switch (syntax)
            {
                case FeatureSyntax.OPTION:
                    featureManager = _featureManagerProvider.GetOptionFeatureManager(feature);
                    break;
                case FeatureSyntax.INTEGER:
                    featureManager = _featureManagerProvider.GetIntegerFeatureManager(feature);
                    break;
                case FeatureSyntax.STRING:
                case FeatureSyntax.BYTES:
                    featureManager = _featureManagerProvider.GetStringFeatureManager(feature);
                    break;
                // Unsupported syntaxes leave the manager null, which the return below reports as
                // having the default value.
                default:
                    ObrefenDebug.Assert(false, "Unhandled syntax in ChangedSettingsUtility.DoesFeatureHaveDefaultValue(): " + syntax);
                    break;
            }

            // A missing manager counts as defaulted, and ignored features such as FEAT_MODEL_NAME
            // always report a default value.
            return featureManager == null || !IsCurrentValueDifferentFromDefaultValue(featureManager);
        }

        /// <summary>
        /// This method returns the current value of an option feature.
        /// </summary>
        /// <param name="feature">Feature of interest</param>
        /// <returns>Disabled if the option feature is null; otherwise return option value for the feature.</returns>
        public ValueEnum GetOptionValue(FeatureIdentifierClr feature)
        {
            IOptionFeatureManager featureManager = _featureManagerProvider.GetOptionFeatureManager(feature);

            if (featureManager != null)
            {
                return featureManager.GetCurrentValue();
            }

            // A feature without an option manager reads as disabled rather than throwing.
            return ValueEnum.VALUE_DISABLED_CLR;
        }       

        /// <summary>
        /// This method returns the effective value of the feature, which means that if the value is disabled, the valid value will be
        /// returned for that option.
        /// </summary>
        /// <param name="eFeature"></param>
        /// <returns></returns>
        public ValueEnum GetEffectiveOptionValue(FeatureEnum eFeature)
        {
            // Unlike GetOptionValue, this does not guard against a missing manager and throws if
            // the provider returns null.
            return _featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(eFeature)).GetEffectiveCurrentValue();
        }

        /// <summary>
        /// Gets the value of an integer feature.
        /// </summary>
        /// <param name="eFeature">Feature of interest.</param>
        /// <returns>The value.</returns>
        public int GetIntegerValue(FeatureEnum eFeature)
        {
            FeatureIdentifierClr feature = new FeatureIdentifierClr(eFeature);

            return GetIntegerValue(feature);
        }

        /// <summary>
        /// Gets the value of an integer feature.
        /// </summary>
        /// <param name="feature">Feature of interest.</param>
        /// <returns>The value.</returns>
        public int GetIntegerValue(FeatureIdentifierClr feature)
        {
            return _featureManagerProvider.GetIntegerFeatureManager(feature).GetCurrentValue();
        }

        /// <summary>
        /// Gets the value of a boolean feature.
        /// </summary>
        /// <param name="eFeature">Feature of interest.</param>
        /// <returns>The value d.</returns>
        public bool GetBooleanValue(FeatureEnum eFeature)
        {
            return _featureManagerProvider.GetBooleanFeatureManager(new FeatureIdentifierClr(eFeature)).GetCurrentValue();
        }

        /// <summary>
        /// Gets the value of a string feature.
        /// </summary>
        /// <param name="feature">Feature of interest.</param>
        /// <returns>The value.</returns>
        public string GetStringValue(FeatureIdentifierClr feature)
        {
            return _featureManagerProvider.GetStringFeatureManager(feature).GetCurrentValue();
        }

        /// <summary>
        /// Gets the value of a string feature.
        /// </summary>
        /// <param name="eFeature">Feature of interest.</param>
        /// <returns>The value.</returns>
        public string GetStringValue(FeatureEnum eFeature)
        {
            return GetStringValue(new FeatureIdentifierClr(eFeature)); 
        }

        public UtcTimeClr GetDateTimeValue(FeatureIdentifierClr feature)
        {
            return _featureManagerProvider.GetDateTimeFeatureManager(feature).GetCurrentValue();
        }

        public UtcTimeClr GetDateTimeValue(FeatureEnum eFeature)
        {
            return GetDateTimeValue(new FeatureIdentifierClr(eFeature));
        }

        /// <summary>
        /// Gets the string value of something that can be stringified, such as a dimension.
        /// </summary>
        /// <returns>The string value.</returns>
        /// <param name="eFeature">Feature enum.</param>
        /// <param name="units">Requested units of measurement.</param>
        /// <param name="decimalPlaces">Number of decimal places in the returned value.</param>
        public string GetDimensionValueAsString(FeatureEnum eFeature, DimensionClr.UnitsEnumClr units, uint decimalPlaces)
        {
            FeatureIdentifierClr feature = new FeatureIdentifierClr(eFeature);

            ObrefenDebug.Assert(IsFeatureSupported(feature), "Unsupported feature requested in GetDimensionValueAsString()");
            // The DimensionClr returned by the manager is disposed once formatted, so the string
            // must be produced inside this block.
            using (DimensionClr dimension = _featureManagerProvider.GetDimensionFeatureManager(feature).GetCurrentValue())
            {
                return dimension.GetStringValue(units, decimalPlaces);
            }
        }

        public double GetDimensionValue(FeatureEnum eFeature, DimensionClr.UnitsEnumClr units)
        {
            FeatureIdentifierClr feature = new FeatureIdentifierClr(eFeature);

            ObrefenDebug.Assert(IsFeatureSupported(feature), "Unsupported feature requested in GetDimensionValue()");
            using (DimensionClr dimension = _featureManagerProvider.GetDimensionFeatureManager(feature).GetCurrentValue())
            {
                return dimension.GetDoubleValue(units);
            }
        }

        /// <summary>
        /// Number of items of a list-of-values feature; 0 when it is not one.
        /// </summary>
        public uint GetNumberOfListOfValuesItems(FeatureIdentifierClr feature)
        {
            using (ListOfValuesRefClr listOfValuesRefClr = _featureManagerProvider.GetFeatureRef(feature) as ListOfValuesRefClr)
            {
                return listOfValuesRefClr != null ? listOfValuesRefClr.GetNumberOfListOfValuesItems() : 0;
            }
        }

        public IList<String> GetListOfStringsValue(FeatureIdentifierClr feature)
        {
            return _featureManagerProvider.GetListOfStringsFeatureManager(feature).GetCurrentValue();
        }

        public bool RegisterFeatureAsBeingSummarized(SummaryItemData.SummaryItemType type, FeatureEnum eFeature)
        {
            // Every registration is accepted; no per-feature bookkeeping is kept for summarized
            // features.
            return true;
        }

        public string GetDisplayStringFromDataSource(SummaryItemData.SummaryItemType type, FeatureIdentifierClr feature)
        {
            // DFA finishing shows one of two fixed resource strings depending on whether the
            // option is set to book, not the option's own display text.
            if (type == SummaryItemData.SummaryItemType.DFA_FINISHING)
            {
                ValueEnum val = GetOptionValue(feature);
                if (val == ValueEnum.VALUE_BOOK_CLR)
                {
                    return _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_SIGNATURE_BOOKLET_MAKER");
                }
                else
                {
                    return _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_DFA_FINISHER_PROFILE");
                }
            }
            else if (type == SummaryItemData.SummaryItemType.MEDIA_BY_NAME)
            {
                IOptionFeatureManager featureManager = _featureManagerProvider.GetOptionFeatureManager(feature);

                // Media names are shown only for supported features; an unsupported one falls
                // through to the empty string.
                if (featureManager != null && featureManager.IsSupported())
                {
                    return featureManager.GetDisplayStringForValue(GetOptionValue(feature));
                }
            }
            else
            {
                IOptionFeatureManager featureManager = _featureManagerProvider.GetOptionFeatureManager(feature);
                if (featureManager != null)
                {
                    string displayString = _featureManagerProvider.GetOptionFeatureManager(feature).GetDisplayStringForValue(GetOptionValue(feature));
                    // Null or empty display text is normalized to the empty string returned below,
                    // so callers always get a non-null string.
                    if (displayString != null && displayString != "")
                    {
                        return displayString; 
                    }
                }
            }

            return "";
        }
    }
}
