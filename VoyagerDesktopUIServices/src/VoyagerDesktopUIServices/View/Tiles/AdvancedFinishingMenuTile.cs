using System.Collections.Generic;
using CoreInterop;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Advanced finishing tile. Its enabled state is worked out from the DFA preset values and from
    /// the fallback pad-printing and two-sided trimmer features.
    /// </summary>
    class AdvancedFinishingMenuTile : SummaryWithMenuTile
    {
        #region Constructors

        public AdvancedFinishingMenuTile(SummaryWithMenuMoleculeData data,
                                        Dictionary<FeatureEnum, DataBindingBase> dataBindings,
                                        IViewModelServices viewModelServices)
            : base(data, dataBindings, viewModelServices)
        {
        }

        #endregion
        
        #region SummaryWithMenuTile Overrides
        
        protected override void CreateSummaryHelper()
        {
            // The helper built from SummaryData must be an AdvancedFinishingSummaryHelper, or the
            // cast throws. It must exist before any "CurrentValue" change is handled, because
            // OnFeaturePropertyChanged uses it directly.
            _advancedFinishingSummaryHelper = (AdvancedFinishingSummaryHelper)SummaryHelper.ConstructSummaryHelper(_data.SummaryData, _viewModelServices, this, _data.Options);
            TheSummaryHelper = _advancedFinishingSummaryHelper;
        }

        public override bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }

            // The setter raises "ValueStates" again, and that handling can set IsEnabled again.
            // Recursion stops because the second computation gives the same value and the change
            // guard makes it a no-op.
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnFeaturePropertyChanged(FeatureEnum.vs_invalid_feature, "ValueStates");
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        public override void BuildUI()
        {
            base.BuildUI();
            // Forces one summary refresh and one enabled-state computation after the UI is built.
            // No binding change has fired yet at that point. The feature passed here only labels
            // the execution context.
            OnFeaturePropertyChanged(FeatureEnum.DFA_PRESET, "CurrentValue");
            OnFeaturePropertyChanged(FeatureEnum.vs_invalid_feature, "ValueStates");
        }

        /// <summary>
        /// The Profiles Menu Tile display errors when the features it handles are invalid.
        /// Therefore the app shall only show error icons and icons in the tooltip of the info
        /// button if the featurs are valid and if the supported.
        /// </summary>
        /// <param name="binding">The current binding from the _dataBindings List complete with its key.</param>
        /// <returns>True if the binding needs to show messages in the info button pop-up.</returns>
        protected override bool DoesFeatureParticipateInInfoButtonMessage(System.Collections.Generic.KeyValuePair<FeatureEnum, DataBindingBase> binding)
        {
            // Trim takes part in the info button message only when a PDL_FINISHING_TRIM binding is
            // also present; every other feature always takes part.
            if (binding.Key == FeatureEnum.DFA_FINISHING_TRIM)
            {
                return _dataBindings.ContainsKey(FeatureEnum.PDL_FINISHING_TRIM);
            }
            return true;
        }

        /// <summary>
        /// This method is called when a feature binding of type DataBindingBase has changed.
        /// This method is the place to place the required code to update the summary lines when
        /// a feature changes its state or a value on any binding.
        /// </summary>
        /// <param name="eFeature">The feature being change.</param>
        /// <param name="property">The individual property of the feature being changed.</param>
        protected override void OnFeaturePropertyChanged(FeatureEnum eFeature, string property)
        {
            // A null property is logged as an empty string. It matches neither branch below, so
            // nothing else happens.
            using (new ObrefenExecutionContext(ExecutionContextEnum.EC_UIS_MISC, "{0} for {1}", property ?? "", FeatureIdClr.GetCpssStringFromFeatureEnum(eFeature)))
            {
                if (property == "CurrentValue")
                {
                    // The order is summary lines first, then the automation value, then the
                    // summary image, which is based on the current values.
                    _advancedFinishingSummaryHelper.UpdateSummaryLinesAfterUserInput();
                    UpdateAutomationValueProperty();
                    TheSummaryHelper.UpdateSummaryImageBasedOnCurrentValues();
                }
                else if (property == "ValueStates")
                {
                    // If there is none or only one supported value and its the unsupported value that means this part of the featrure is not supported.
                    OptionSubMenuHelper submenu;
                    // Without a DFA_PRESET sub-menu helper, IsEnabled is left as it was.
                    if (GetOptionSubMenuHelperForFeature(FeatureEnum.DFA_PRESET, out submenu))
                    {
                        // With only one enabled preset value, the tile stays enabled if any of the
                        // DFA finisher profile, pad printing or two-sided trimmer is available,
                        // checked in that order. With more than one enabled value it is always
                        // enabled.
                        if (submenu.IsOnlyOneValueEnabled())
                        {
                            bool isDfaSupported = IsDfaSupportedAndEnabled();

                            // Some printers have no DFA preset feature but padPrinting and 2SidedTrimmer features.
                            if (!isDfaSupported)
                            {
                                isDfaSupported = IsPadPrintingSupportedAndEnabled();
                            }
                            if (!isDfaSupported)
                            {
                                isDfaSupported = IsTwoSidedTrimmerSupportedAndEnabled();
                            }
                            IsEnabled = isDfaSupported;
                        }
                        else
                        {
                            IsEnabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queries the database for a particular value based on the specified feature parameter.
        /// The returned string value of that feature is used to display the text in the summary line.
        /// </summary>
        /// <param name="type">The type of the summary item.</param>
        /// <param name="feature">The feature to get the specified string to display.</param>
        /// <returns>The string the that is displayed in the TabData.Label in the tile</returns>
        public override string GetDisplayStringFromDataSource(SummaryItemData.SummaryItemType type, FeatureIdentifierClr feature)
        {
            OptionSubMenuHelper options;
            // This applies only to DFA_FINISHING items whose leaf feature has a sub-menu helper.
            // BOX_MAKER_PRESET shows the booklet maker text, and any other selected value shows
            // the finisher profile text. With no selection, the base lookup is used.
            if (type == SummaryItemData.SummaryItemType.DFA_FINISHING && GetOptionSubMenuHelperForFeature(feature.GetLeafFeatureEnumClr(), out options))
            {
                OptionItem selectedOption = options.GetCurrentlySelectedOption();
                if (selectedOption != null)
                {
                    return (selectedOption.Data.ValueEnum == ValueEnum.BOX_MAKER_PRESET) ? TextResources.TextResources.IDS_SIGNATURE_BOOKLET_MAKER : TextResources.TextResources.IDS_DFA_FINISHER_PROFILE;
                }
            }

            return base.GetDisplayStringFromDataSource(type, feature);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// This helper methods returns true if the DFA preset is supported and enabled.
        /// </summary>
        private bool IsDfaSupportedAndEnabled()
        {
            OptionSubMenuHelper submenu;

            // The DFA_FINISHER_PROFILE helper must exist and its state must not be DISABLED.
            return GetOptionSubMenuHelperForFeature(FeatureEnum.DFA_FINISHER_PROFILE, out submenu) && (submenu.GetState() != StateEnum.DISABLED);
        }

        /// <summary>
        /// This helper methods returns true if the PAD printing is supported and enabled.
        /// </summary>
        private bool IsPadPrintingSupportedAndEnabled()
        {
            // Used by printers that have no DFA preset.
            OptionFeatureDataBinding padPrintBinding = GetBindingForFeature(FeatureEnum.doc_pad_printing) as OptionFeatureDataBinding;

            // The binding must exist as an OptionFeatureDataBinding, and the "ui-pad-toggle" state
            // must not be DISABLED.
            return (padPrintBinding != null) && (_viewModelServices.GetStateManager().GetStateForId("ui-pad-toggle") != StateEnum.DISABLED);
        }

        /// <summary>
        /// This helper methods returns true if the Two Sided Trimmer is supported and enabled.
        /// </summary>
        private bool IsTwoSidedTrimmerSupportedAndEnabled()
        {
            // Used by printers that have no DFA preset.
            OptionFeatureDataBinding trimmerBinding = GetBindingForFeature(FeatureEnum.twoSided_trimming) as OptionFeatureDataBinding;

            // This is the same rule as pad printing, applied to the twoSided_trimming binding and
            // the "ui-two-sided-trim-toggle" state.
            return (trimmerBinding != null) && (_viewModelServices.GetStateManager().GetStateForId("ui-two-sided-trim-toggle") != StateEnum.DISABLED);
        }

        /// <summary>
        /// This method returns true if the option is of tpye 'Select options', which means that
        /// the summary line is something like '10(X) Selected'.
        /// However the options (If/Else, Error action) is not suported, since they will appear
        /// in the summary line as 'Off'.
        /// </summary>
        /// <param name="optionsMenuItemData">The option data from the payload</param>
        /// <param name="helper">The helper object to collect the selected options</param>
        /// <returns>True if the item shown in a menu is click able for sub menu</returns>
        protected override bool IsSelectedOptionsSubMenu(OptionsMenuItemData optionsMenuItemData, OptionSubMenuHelper helper)
        {
            OptionSubMenuHelper trimmingSubmenu;
            
            if (GetOptionSubMenuHelperForFeature(FeatureEnum.DFA_PRESET, out trimmingSubmenu))
            {
                OptionItem item = trimmingSubmenu.GetCurrentlySelectedOption();

                // While one of these three presets is selected, no option in this tile counts as a
                // "selected options" sub-menu, whatever the base would say.
                if (item != null && (item.Data.ValueEnum == ValueEnum.TRIM_MARKS_ONLY ||
                    item.Data.ValueEnum == ValueEnum.BOOKLET_MAKER_PRESET ||
                    item.Data.ValueEnum == ValueEnum.NUMBERED_PAGE_TAB))
                {
                    return false;
                }
            }

            return base.IsSelectedOptionsSubMenu(optionsMenuItemData, helper);
        }

        /// <summary>
        /// This method returns true if the feature is a custom option and its state is ACTIVE.
        /// It also hanldes the special case of PDL_FINISHING_TRIM that can have multiple UI features
        /// DFA_PRESET, padPrint or TwoSided trimming, if one is supported the particular state
        /// needs to be checked.
        /// </summary>
        /// <param name="optionsMenuItemData">The option data from the payload</param>
        /// <param name="helper">The helper object to collect the selected options</param>
        /// <returns>True if the item shown in a menu is a custom menu with a click able right arrow.</returns>
        protected override bool IsCustomMenuItemNecessary(OptionsMenuItemData optionsMenuItemData, OptionSubMenuHelper helper)
        {
            if (base.IsCustomMenuItemNecessary(optionsMenuItemData, helper))
            {
                // Only items bound to the "ui-dfa" state get the extra check; all others keep the
                // base answer.
                if (optionsMenuItemData.StateId == "ui-dfa")
                {
                    return _viewModelServices.GetStateManager().GetStateForId("ui-dfa") != StateEnum.DISABLED;
                }
                return true;
            }
            return false;
        }

        #endregion

        #region Data
        /// <summary>
        /// The tile starts enabled until a "ValueStates" change says otherwise.
        /// </summary>
        bool _isEnabled = true;
        private AdvancedFinishingSummaryHelper _advancedFinishingSummaryHelper;
        #endregion
    }
}
