using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using static Obrefen.Printers.Extensions.Common.Molecules.MoleculeBase;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using CoreInterop;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Molecules
{
    #region SubMenuMolecule
    /// <summary>
    /// Summary tile with a drop-down menu. Data bindings are keyed by leaf feature, so each feature
    /// gets at most one binding no matter how many menu or summary items refer to it; the bindings
    /// are owned here and disposed in OnDispose.
    /// </summary>
    internal class SummaryWithMenuMolecule : MoleculeBase
    {

        #region Private members

        private SummaryWithMenuMoleculeData _data;
        private ISummaryWithMenuTile _tile;
        /// <summary>
        /// Keyed by leaf feature enum; Dictionary.Add throws on a duplicate key, which is why every
        /// creation path checks TryGetValue first.
        /// </summary>
        private Dictionary<FeatureEnum, DataBindingBase> _dataBindings = new Dictionary<FeatureEnum, DataBindingBase>();
        /// <summary>
        /// Stays null when no ConfigFeature is given or it is unsupported; the tile factory
        /// receives it as-is.
        /// </summary>
        private DataBindingBase _configBinding;

        #endregion

        #region Constructor

        public SummaryWithMenuMolecule(SummaryWithMenuMoleculeData data, IUIServices uiServices)
            : base(uiServices)
        {
            _data = data;
            // Bindings are built in the constructor because NeedsToExist decides mostly from which
            // features ended up in _dataBindings.
            CreateDataBindings();

         }
        #endregion

        #region IMolecule Members

        /// <summary>
        /// Does the molecule need to exist?
        /// </summary>
        /// <returns></returns>
        public override NeedsToExistEnum NeedsToExist()
        {
            NeedsToExistEnum result;

            // Only needed if the localized langauge needs to be one of the languages with ISO code.
            if (_data.SummaryData.PresentationType == SummaryData.SummaryPresentationType.COLOR_BY_WORDS_SUMMARY)
            {
                // Use the more strict IDS_URL_LANGUAGE check to enable this menu item only if it is a language with
                // ISO codes.  
                string ddhLang = TextResources.TextResources.IDS_URL_LANGUAGE;

                // Check to see if Highlight Color on Translation/Both is supported by at least one selected
                // Language. Only show the UI setting if it is supported, else UI control will not be enabled.
                OptionFeatureRefClr optionFeatLanguage;
                // Both references are disposed on leaving the using blocks, including on the early
                // returns below. The 'as' cast yields null when the reference is not an option
                // feature, which the language-value check guards against.
                using (optionFeatLanguage = _uiServices.GetFeatureManagerProvider().
                    GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.TRANSLATION_LANGUAGE)) as OptionFeatureRefClr)
                {
                    OptionFeatureRefClr optionFeatBitmapColor;
                    using (optionFeatBitmapColor = _uiServices.GetFeatureManagerProvider().
                        GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.TRANSLATION_BITMAP_COLOR_OPTIONS)) as OptionFeatureRefClr)
                    {
                        // Check to see if Translation Bitmap Color feature is supported else the UI setting will 
                        // not be enabled.
                        if (!_uiServices.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(
                                FeatureEnum.TRANSLATION_BITMAP_COLOR_MAX_LANGUAGE_LIMIT,
                                FeatureEnum.TRANSLATION_BITMAP_COLOR_MIN_LANGUAGE_LIMIT)))
                        {
                            // Both the min and max language limits must be supported; otherwise
                            // the tile is never created.
                            return NeedsToExistEnum.NO;
                        }
                           
                        // Once we know Translation Bitmap Color Min and Max Language Limit is supported, continue checking
                        // if we need to show this UI Setting.
                        switch (ddhLang)
                        {
                            // The match is exact and case-sensitive against the localized string,
                            // so any other spelling or casing falls to the default branch and
                            // hides the tile.
                            case "english":
                            case "spanish":
                            case "italian":
                            case "russian":
                            case "русский":
                            case "french":
                            case "german":
                            case "italiano":
                            case "portuguese":
                                // Not needed when the current translation language is applicable.
                                if (optionFeatLanguage != null &&
                                        optionFeatLanguage.GetCurrentOptionValue(ValueEnum.CUSTOM_COLOR_CUSTOM) != ValueEnum.TRANSLATION_LANGUAGE_NOT_APPLICABLE)
                                {
                                    return NeedsToExistEnum.NO;
                                }

                                // Not needed if the 'Light Blue' bitmap color option is not supported.
                                if (!optionFeatBitmapColor.IsSupported() ||
                                    (optionFeatBitmapColor.IsSupported() && !optionFeatBitmapColor.GetSupportedOptionValues().Contains(ValueEnum.TRANSLATION_BITMAP_COLOR_LIGHT_BLUE)))
                                {
                                    return NeedsToExistEnum.NO;
                                }
                                break;
                            default:
                                // Client is not using one of the ISO code languages.
                                return NeedsToExistEnum.NO;
                        }
                    }
                }
            }

            // No additional calculation needed
            else if (_data.SummaryData.PresentationType == SummaryData.SummaryPresentationType.ADVANCED_FINISHING_SUMMARY ||
                     _data.SummaryData.PresentationType == SummaryData.SummaryPresentationType.PAD_ADVANCED_FINISHING_SUMMARY ||
                     _data.SummaryData.PresentationType == SummaryData.SummaryPresentationType.TRIMMER_ADVANCED_FINISHING_SUMMARY)
            {
                // For the advanced finishing summaries, any one of staple, punch, trimming, fold
                // or bind having a binding is enough; each of those bindings is present only if
                // its feature was supported when bindings were built.
                if (_dataBindings.ContainsKey(FeatureEnum.IS_STAPLE_SUPPORTED) ||
                     _dataBindings.ContainsKey(FeatureEnum.IS_PUNCH_SUPPORTED) ||
                    _dataBindings.ContainsKey(FeatureEnum.IS_TRIMMING_SUPPORTED))
                {
                    return NeedsToExistEnum.YES;
                }
                else if (_dataBindings.ContainsKey(FeatureEnum.IS_FOLD_SUPPORTED))
                {
                    return NeedsToExistEnum.YES;
                }
                else if (_dataBindings.ContainsKey(FeatureEnum.IS_BIND_SUPPORTED))
                {
                    return NeedsToExistEnum.YES;
                }
                else
                {
                    return NeedsToExistEnum.NO;
                }
            }
            // No additional calculation needed
            else if (_data.SummaryData.PresentationType == SummaryData.SummaryPresentationType.FINISHING_SUMMARY)
            {
                if (_dataBindings.ContainsKey(FeatureEnum.FINISHING_BOOK_TYPE))
                {
                    return NeedsToExistEnum.YES;
                }
                else
                {
                    return NeedsToExistEnum.NO;
                }
            }
            else if (_data.SummaryData.PresentationType == SummaryData.SummaryPresentationType.IMAGE_SHIFT_SUMMARY)
            {
                if (_dataBindings.ContainsKey(FeatureEnum.MEASURE_IMAGE_SHIFT))
                {
                    return NeedsToExistEnum.YES;
                }
                else
                {
                    return NeedsToExistEnum.NO;
                }
            }
            // The molecule is needed on like conditions unless we specify not to exist if restricted and there are restrictions
            else if (_data.NeedsToExistFlag != null && _data.NeedsToExistFlag == NeedsToExistEnum.NOT_IF_RESTRICTED)
            {
                foreach (DataBindingBase data in _dataBindings.Values)
                {
                    if (data.GetConfigRestrictionMessage().Length > 0)
                    {
                        return NeedsToExistEnum.NO;
                    }
                }
            }

            // Fallback for the color-by-words case and all other types: the tile exists only if at
            // least one binding was created.
            if (_dataBindings.Count > 0)
            {
                result = NeedsToExistEnum.YES;
            }
            else
            {
                result = NeedsToExistEnum.NO;
            }
            return result;
        }

        /// <summary>
        /// Create the data bindings and builds the submenu buttons
        /// </summary>
        public override void BuildUI()
        {
            // Built once; later calls, including those from GetTiles, reuse the same tile.
            if (_tile == null)
            {
                IVDPresentationProvider presentationProvider = _uiServices.GetPresentationProvider() as IVDPresentationProvider;
                _tile = presentationProvider.CreateSummaryWithMenuTile(_data, _dataBindings, _uiServices, _configBinding);
                if (_data.StateId != null)
                {
                    // Registration happens after the tile exists because OnStateChanged writes to
                    // _tile.
                    _uiServices.GetStateManager().AddListener(_data.StateId, this);
                }
            }
        }

        public override void Activate()
        {
            // Pre-activate data-bindings
            foreach (var item in _dataBindings)
            {
                // Bindings are activated before the tile state is set so that the display update
                // below reads current values.
                item.Value.Activate();
            }

            // Set up the menu tile state and check the menu tile restriction
            if (_data.StateId != null)
            {
                // The current state is pushed straight away, since the listener only reports later
                // changes.
                OnStateChanged(_data.StateId, _uiServices.GetStateManager().GetStateForId(_data.StateId));
            }
            else if (IsReadOnly())
            {
                // Read only mode need to lock the button
                _tile.IsEnabled = false;
                _tile.IsHidden = false;
            }

            // Update the display, to get the restriction popup mechanism to work
            _tile.UpdateDisplay();
        }

        public override void Deactivate()
        {
            // Pre-deactivate data-bindings
            foreach (var item in _dataBindings)
            {
                item.Value.Deactivate();
            }
        }

        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            base.OnStateChanged(stateId, eState);

            // Disabled keeps the tile visible but locked; hidden leaves it enabled but not shown.
            if (eState == StateEnum.DISABLED)
            {
                _tile.IsEnabled = false;
                _tile.IsHidden = false;
            }
            else if (eState == StateEnum.HIDDEN)
            {
                _tile.IsEnabled = true;
                _tile.IsHidden = true;
            }
            else
            {
                // Any other state still gives way to read-only mode, which keeps the tile visible
                // but disabled.
                if (IsReadOnly())
                {
                    // Read only mode - need to un-hide tile, but disable it
                    _tile.IsEnabled = false;
                    _tile.IsHidden = false;
                }
                else
                {
                    _tile.IsEnabled = true;
                    _tile.IsHidden = false;
                }
            }
        }

        public override bool IsValid()
        {
            bool result = true;
            // MUST_BE_SPECIFIED expects exactly one option binding; the first entry found is the
            // one checked.
            if (_data.ValidationRule == SummaryWithMenuMoleculeData.ValidationType.MUST_BE_SPECIFIED)
            {
                ObrefenDebug.Assert(_dataBindings.Count == 1);
                Dictionary<FeatureEnum, DataBindingBase>.Enumerator enumerator = _dataBindings.GetEnumerator();
                enumerator.MoveNext();
                OptionFeatureDataBinding optionBinding = enumerator.Current.Value as OptionFeatureDataBinding;
                ObrefenDebug.Assert(optionBinding != null);

                // Valid only while the value differs from CUSTOM_COLOR_CUSTOM.
                result = optionBinding.CurrentValue != ValueEnum.CUSTOM_COLOR_CUSTOM;
            }
            return result;
        }

        #endregion

        #region Private helper functions

        /// <summary>
        /// Create data bindings for option features and integer features on the submenu items 
        /// (the items within the menu) and add the data binding to the dictionary.
        /// </summary>
        private void CreateDataBindings()
        {
            // Create the data bindings from the nested menu items 
            CreateDataBindingsFromMenuItems(_data.MenuData.MenuItems);

            FeatureIdentifierClr nonJobContext = null;
            if (!_data.IsJobContextOnly)
            {
                // The non-job context is fetched only when the data is not job-context-only; it
                // stays null otherwise, and later bindings then use the plain feature.
                nonJobContext = (_uiServices as IVDUIServices).GetContextTracker().GetNonJobContext();

                // If we are adjusting the context then we should adjust the state ids to match (ideally we
                // would prefer to use a different prefix but right now this is all we got)
                if (nonJobContext != null)
                {
                    if (_data.StateId != null)
                    {
                        // The state id is rewritten in place on the shared data; it must match
                        // whatever the state manager publishes for this context and index.
                        _data.StateId = AdjustStateIdWithContext(nonJobContext.GetLeafFeatureEnumClr(), _data.StateId,
                                                                (_uiServices as IVDUIServices).GetContextTracker().GetNonJobContextIndex());
                    }

                    // Similarly, adjust the state ids in the menu items with the context
                    foreach (MenuItemData item in _data.MenuData.MenuItems)
                    {
                        if (item.StateId != null)
                        {
                            item.StateId = AdjustStateIdWithContext(nonJobContext.GetLeafFeatureEnumClr(), item.StateId,
                                                                (_uiServices as IVDUIServices).GetContextTracker().GetNonJobContextIndex());
                        }
                    }
                }
            }

            //Bug#696433-Same is the case with Unified SummaryPresentationType for Advance Options.
            //Here we need to create a Databinding for Staple/Pad/Trim feature in SummaryItem
            //in order to show the Close button(for Tile only mode) and to avoid showing
            //existing values inside Close button after opening Advanced FinishingSummary Menu.
            //Applied the same fix for FinishingSummary and ImageShiftSummary 

            foreach (SummaryItemData summaryItemData in _data.SummaryData.SummaryItems)
            {
                DataBindingBase aBinding;
                FeatureEnum aLeafFeatureEnum = summaryItemData.Feature.GetLeafFeatureEnumClr();
                FeatureIdentifierClr moleculeLambda = null;

                // IgnoreContext items are always looked up without the non-job context.
                if (nonJobContext != null && !summaryItemData.IgnoreContext)
                {
                    moleculeLambda = new FeatureIdentifierClr(nonJobContext, summaryItemData.Feature);
                }
                else
                {
                    moleculeLambda = new FeatureIdentifierClr(summaryItemData.Feature);
                }

                // Check the databindings for dup features to make sure we don't create multiple DataBindings
                // for the same feature (BUG #378446)
                if (!_dataBindings.TryGetValue(aLeafFeatureEnum, out aBinding))
                {

                    FeatureSyntax aFeatureSyntax = _uiServices.GetFeatureManagerProvider().
                                                    GetFeatureSyntax(moleculeLambda);

                    if (aFeatureSyntax == FeatureSyntax.OPTION)
                    {

                        OptionFeatureRefClr aReference;
                        using (aReference = _uiServices.GetFeatureManagerProvider().GetFeatureRef(moleculeLambda) as OptionFeatureRefClr)
                        {
                            //check if the feature is supported before creating the optionFeatureDataBinding
                            if (aReference.IsSupported())
                            {
                                bool bNoMinimumSupportedValues = false;

                                // Check if the option has more than 1 supported value
                                SummaryItemWithOptionsData summaryOption = summaryItemData as SummaryItemWithOptionsData;
                                if (summaryOption != null)
                                {
                                    bNoMinimumSupportedValues = summaryOption.NoMinimumSupportedValues;
                                }
                                else if (summaryItemData.Type == SummaryItemData.SummaryItemType.MEDIA_BY_NAME)
                                {
                                    bNoMinimumSupportedValues = true;
                                }
                                // A single '|' is used, so both sides are evaluated. The option is
                                // shown when it has two or more supported values, or when
                                // NoMinimumSupportedValues is set (MEDIA_BY_NAME items set it by
                                // default).
                                if (aReference.GetSupportedOptionValues().Count > 1 | bNoMinimumSupportedValues)
                                {
                                    OptionFeatureDataBinding aOptionData = summaryItemData.IgnoreContext ?
                                        new OptionFeatureDataBinding(summaryItemData.Feature, null, _uiServices) :
                                        new OptionFeatureDataBinding(summaryItemData.Feature, nonJobContext, _uiServices);
                                    // The binding's own support check can differ from the
                                    // reference's; an unsupported binding is disposed so nothing
                                    // leaks.
                                    if (aOptionData.IsSupported())
                                    {
                                        _dataBindings.Add(aLeafFeatureEnum, aOptionData);
                                    }
                                    else
                                    {
                                        aOptionData.Dispose();
                                    }
                                }

                            }
                        }
                    }
                    else if (aFeatureSyntax == FeatureSyntax.INTEGER)
                    {
                        //this check is needed because for zoom which is of the syntax FeatureSyntax.INTEGER
                        //OPTION_TEXT we are trying to create a Summary with Zoom Summary item
                        //will enter here and fail since we don't handle refs of FeatureSyntax.OPTION_TEXT
                        IntegerFeatureRefClr aReference;
                        using (aReference = _uiServices.GetFeatureManagerProvider().GetFeatureRef(moleculeLambda) as IntegerFeatureRefClr)
                        {
                            if (aReference.IsSupported())
                            {
                                // Unlike the option path, this passes nonJobContext even for
                                // IgnoreContext items.
                                IntegerFeatureDataBinding aIntegerData = new IntegerFeatureDataBinding(summaryItemData.Feature, nonJobContext, _uiServices);
                                _dataBindings.Add(aLeafFeatureEnum, aIntegerData);
                            }
                        }
                    }
                    else if (aFeatureSyntax == FeatureSyntax.DIMENSION)
                    {
                        DimensionFeatureRefClr aReference;
                        using (aReference = _uiServices.GetFeatureManagerProvider().GetFeatureRef(moleculeLambda) as DimensionFeatureRefClr)
                        {
                            //if the feature is supported we show it
                            if (aReference.IsSupported())
                            {
                                DimensionFeatureDataBinding aDimensionData = new DimensionFeatureDataBinding(summaryItemData.Feature, nonJobContext, _uiServices);
                                _dataBindings.Add(aLeafFeatureEnum, aDimensionData);
                            }
                        }
                    }
                    else
                    {
                        ObrefenDebug.Assert(false, "SummaryWithMenuMolecule.CreateDataBindings():Unhandled syntax: " + aFeatureSyntax.ToString());
                    }
                }
            }

            // Create the config data bindings
            CreateConfigDataBinding();

        }
        /// <summary>
        /// Create data bindings for option features and integer features on the submenu items 
        /// (the items within the menu) and add the data binding to the dictionary.
        /// </summary>
        private void CreateDataBindingsFromMenuItems(List<MenuItemData> menuItems)
        {
            // Called recursively for sub-menus, so each level fetches the context again.
            FeatureIdentifierClr nonJobContext = null, moleculeFeature;

            if (!_data.IsJobContextOnly)
                nonJobContext = (_uiServices as IVDUIServices).GetContextTracker().GetNonJobContext();
            foreach (MenuItemData menuItemData in menuItems)
        {
            switch (menuItemData.Type)
            {
                case MenuItemData.MenuItemType.SUB_MENU:
                    SubMenuItemData subMenu = menuItemData as SubMenuItemData;
                    // Sub-menus share the same dictionary, so duplicate features across levels are
                    // bound once.
                    CreateDataBindingsFromMenuItems(subMenu.SubMenuItems);
                    break;
                case MenuItemData.MenuItemType.ACTION:
                    ActionMenuItemData actionMenu = menuItemData as ActionMenuItemData;
                    // Actions that open the stock library dialog get no binding.
                    if (actionMenu.Action.Dialog == "stock-library-dialog")
                        break;
                    FeatureEnum aLeafFeatureEnum = menuItemData.Feature.GetLeafFeatureEnumClr();
                    // Actions with no real feature behind them are skipped.
                    if (aLeafFeatureEnum == FeatureEnum.BAD_FEATURE)
                        break;

                        // Check if this feature is handled already
                        DataBindingBase aBinding;
                    if (_dataBindings.TryGetValue(aLeafFeatureEnum, out aBinding))
                        break;

                    if (nonJobContext != null && !menuItemData.IsJobContextOnly)
                        moleculeFeature = new FeatureIdentifierClr(nonJobContext, menuItemData.Feature);
                    else
                        moleculeFeature = new FeatureIdentifierClr(menuItemData.Feature);

                    // Check if the feature is supported
                    if (!_uiServices.GetFeatureManagerProvider().IsSupported(moleculeFeature))
                        break;

                    FeatureSyntax aFeatureSyntax = _uiServices.GetFeatureManagerProvider().GetFeatureSyntax(moleculeFeature);

                    switch (aFeatureSyntax)
                    {
                        case FeatureSyntax.OPTION:
                            // Create an option data binding for the option - no need to create option stringers for these
                            OptionFeatureDataBinding aOptionData = new OptionFeatureDataBinding(menuItemData.Feature, menuItemData.IsJobContextOnly ? null : nonJobContext, _uiServices);
                            _dataBindings.Add(aLeafFeatureEnum, aOptionData);
                            break;
                        case FeatureSyntax.DIMENSION:
                            DimensionFeatureDataBinding aDimensionData = new DimensionFeatureDataBinding(menuItemData.Feature, menuItemData.IsJobContextOnly ? null : nonJobContext, _uiServices);
                            _dataBindings.Add(aLeafFeatureEnum, aDimensionData);
                            break;
                        default:
                            ObrefenDebug.Assert(false, "Unhandled FeatureSyntax: " + _uiServices.GetFeatureManagerProvider().GetFeatureSyntax(menuItemData.Feature).ToString());
                            break;
                    }

                    break;
                case MenuItemData.MenuItemType.EXPANDED_OPTIONS:
                case MenuItemData.MenuItemType.OPTIONS_SUB_MENU:
                case MenuItemData.MenuItemType.TOGGLE:
                        DataBindingBase aStringBinding;
                    FeatureEnum anotherLeafFeatureEnum = menuItemData.Feature.GetLeafFeatureEnumClr();

                    // Check if this feature is handled already
                    if (_dataBindings.TryGetValue(anotherLeafFeatureEnum, out aStringBinding))
                        break;

                    if (nonJobContext != null && !menuItemData.IsJobContextOnly)
                            moleculeFeature = new FeatureIdentifierClr(nonJobContext, menuItemData.Feature);
                    else
                            moleculeFeature = new FeatureIdentifierClr(menuItemData.Feature);

                    OptionFeatureRefClr aReference;
                    using (aReference = _uiServices.GetFeatureManagerProvider().GetFeatureRef(moleculeFeature) as OptionFeatureRefClr)
                    {
                        // Null when the feature is not an option feature, so non-option toggles
                        // are skipped.
                        if (aReference != null && aReference.IsSupported())
                        {
                            // Check the additional options to see if at least one can be shown
                            if (aReference.GetSupportedOptionValues().Count > 1 || aReference.IsSupportingUserDefinedValues())
                            {
                                OptionFeatureDataBinding aToggleData = new OptionFeatureDataBinding(menuItemData.Feature, menuItemData.IsJobContextOnly ? null : nonJobContext, _uiServices);
                                if (aToggleData.IsSupported())
                                {
                                    _dataBindings.Add(anotherLeafFeatureEnum, aToggleData);
                                }
                                else
                                {
                                    aToggleData.Dispose();
                                }
                            }
                        }
                        }
                    break;
                case MenuItemData.MenuItemType.LOADED_STOCK:
                    // Nothing to do for loaded stock
                    break;
                case MenuItemData.MenuItemType.SEPARATOR:
                    break;
                default:
                    ObrefenDebug.Assert(false, "Unhandled MenuItemType: " + menuItemData.Type.ToString());
                    break;
            }
        }
    }

    /// <summary>
    /// Create the config data bindings
    /// </summary>
    private void CreateConfigDataBinding()
    {
        // Check if ConfigFeature is specified
        if (_data.ConfigFeature != null)
        {
            // Check the feature is supported
            FeatureIdentifierClr nonJobContext = (_uiServices as IVDUIServices).GetContextTracker().GetNonJobContext();
            FeatureIdentifierClr specifiedFeature;

            if (nonJobContext != null)
                specifiedFeature = new FeatureIdentifierClr(nonJobContext, _data.ConfigFeature);
            else
                specifiedFeature = new FeatureIdentifierClr(_data.ConfigFeature);

            if (_uiServices.GetFeatureManagerProvider().IsSupported(specifiedFeature))
            {
                FeatureSyntax aFeatureSyntax = _uiServices.GetFeatureManagerProvider().GetFeatureSyntax(specifiedFeature);
                switch (aFeatureSyntax)
                {
                    case FeatureSyntax.OPTION:
                        _configBinding = new OptionFeatureDataBinding(_data.ConfigFeature, nonJobContext, _uiServices);
                        break;
                    default:
                        ObrefenDebug.Assert(false, "Unhandled FeatureSyntax: " + _uiServices.GetFeatureManagerProvider().GetFeatureSyntax(_data.ConfigFeature).ToString());
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The list always holds exactly the one tile, built on demand.
    /// </summary>
    public override List<ITile> GetTiles()
    {
        BuildUI();

        List<ITile> theList = new List<ITile>();

        theList.Add(_tile);

        return theList;
    }

    #endregion

    #region Overridden MoleculeBase methods

    protected override void OnDispose()
    {
        // Dispose the data bindings
        foreach (var item in _dataBindings)
        {
            // Every binding in the dictionary is owned here; rejected ones were already disposed
            // at creation.
            item.Value.Dispose();
        }

        // Dispose the config binding
        if(_configBinding != null)
        {
            _configBinding.Dispose();
        }
    }

    #endregion
}
#endregion
}
