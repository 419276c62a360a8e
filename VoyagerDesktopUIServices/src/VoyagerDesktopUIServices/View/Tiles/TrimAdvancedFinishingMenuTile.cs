/*
 * Shows a summary-with-menu tile for advanced finishing that decides its own enabled state and
 * adjusts its summary text for DFA and two-sided trim. Each feature notification goes through
 * OnFeaturePropertyChanged, where a CurrentValue change refreshes the summary lines, automation
 * value and image, and a ValueStates change works out IsEnabled. IsEnabled and that handler call
 * each other: setting IsEnabled raises a ValueStates notification, which can set it again. BuildUI
 * raises both notifications once after the base build, so the summary and enabled state are set
 * from the start.
 */
namespace VoyagerDesktopUIServices.View.Tiles
{
    using global::VoyagerDesktopUIServices.TextResources;
    using global::VoyagerDesktopUIServices.View;
    using global::VoyagerDesktopUIServices.View.Tiles;
    using global::VoyagerDesktopUIServices.View.Templates;
using System.Windows;
    using global::VoyagerDesktopUIServices.ViewModel.Data;
    using global::Obrefen.Printers.Extensions.Common.Data;
    using global::Obrefen.Printers.Extensions.Common.Interfaces;
    using global::Obrefen.Printers.Extensions.Common.Model;
    using global::Obrefen.Printers.Extensions.Common.Model.Interfaces;
    using global::Obrefen.Printers.Extensions.Common.Molecules;
    using global::Obrefen.Printers.Extensions.Common.Utility;
    using global::Obrefen.Printers.Extensions.Common.View;
    using static global::ObbeNo.DataModelIdsClr;
    using global::CoreInterop;
    using System.Collections.Generic;

    class TrimAdvancedFinishingMenuTile: SummaryWithMenuTile
    {
        /// <summary>
        /// Typed reference to the summary helper, kept so the two-sided-trim specific summary
        /// update can be called; it is the same object as TheSummaryHelper.
        /// </summary>
        private TwoSidedTrimAdvancedFinishingSummaryHelper _trimAdvancedFinishingSummaryHelper;
        /// <summary>
        /// Starts true, so the tile is enabled until a ValueStates pass decides otherwise.
        /// </summary>
        private bool _isEnabled = true;

        public TrimAdvancedFinishingMenuTile(SummaryWithMenuMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(data, dataBindings, viewModelServices, null)
        {
            // Nothing to do
        }

        protected override void CreateSummaryHelper()
        {
            // The cast throws InvalidCastException if the factory returns a different helper type
            // for this summary data.
            _trimAdvancedFinishingSummaryHelper = (TwoSidedTrimAdvancedFinishingSummaryHelper)SummaryHelper.ConstructSummaryHelper(_data.SummaryData, this._viewModelServices, this, _data.Options);
            TheSummaryHelper = _trimAdvancedFinishingSummaryHelper;
        }

        /// <summary>
        /// Holds its own flag instead of using the base rule, so ValueStates below decides the
        /// value.
        /// </summary>
        public override bool IsEnabled // Overriden to remove check to see if there is only a single value enabled (as for DFA, we always want to let the user edit the value)
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    // If the cover-mode helper is found, the ValueStates pass recomputes the value
                    // and may replace the one just set.
                    OnFeaturePropertyChanged(FeatureEnum.UnknownFeature, "ValueStates");
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        /// <summary>
        /// Both notifications are raised even when nothing changed, because the tile's summary and
        /// enabled state depend on them.
        /// </summary>
        public override void BuildUI()
        {
            base.BuildUI();
            
            OnFeaturePropertyChanged(FeatureEnum.APPLICATION_BOOKLET_SHEET_COVER_MODE, "CurrentValue");
            OnFeaturePropertyChanged(FeatureEnum.UnknownFeature, "ValueStates"); // Set the IsEnabled property of this tile
        }

        protected override void OnFeaturePropertyChanged(FeatureEnum eFeature, string property)
        {
            // The execution context wraps the whole handling with the property and feature names;
            // a null property is logged as an empty string.
            using (new ObrefenExecutionContext(ExecutionContextEnum.UIData, "{0} for {1}", property ?? "", FeatureIdClr.GetCpssStringFromFeatureEnum(eFeature), ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {
                // This branch runs for a CurrentValue change on any feature, not only the cover
                // mode.
                if (property == "CurrentValue")
                {
                    _trimAdvancedFinishingSummaryHelper.UpdateSummaryLinesAfterUserInput();
                    UpdateAutomationValueProperty();
                    TheSummaryHelper.UpdateSummaryImageBasedOnCurrentValues();
                }
                else if(property == "ValueStates") // Set the IsEnabled property of this tile
                {
                    // If no helper exists for the cover mode, IsEnabled is left as it was.
                    OptionSubMenuHelper helper = null;
                    if (GetOptionSubMenuHelperForFeature(FeatureEnum.APPLICATION_BOOKLET_SHEET_COVER_MODE, out helper))
                    {
                        if (helper.IsOnlyOneValueEnabled()) // Only one value enabled, see if DFA (for Paper Cut) or 2-sided Trim (for Paper Cover) are available to enable this tile
                        {
                            // DFA is checked first, and two-sided trim only if DFA is missing or
                            // disabled; for example, DFA disabled and the trim toggle enabled
                            // still enables the tile.
                            bool bIsEnabled = IsDfaSupportedAndEnabled();
                            if (!bIsEnabled)
                            {
                                bIsEnabled = IsTwoSidedTrimSupportedAndEnabled();
                            }
                            IsEnabled = bIsEnabled;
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
        /// For a DFA_FINISHING line with a selected option, the signature booklet maker value gets
        /// its own label and any other value shows the DFA finisher profile label; without a helper
        /// or selection the base text is used.
        /// </summary>
        public override string GetDisplayStringFromDataSource(SummaryItemData.SummaryItemType type, FeatureIdentifierClr feature)
        {
            OptionSubMenuHelper helper = null;
            if (type == SummaryItemData.SummaryItemType.DFA_FINISHING
                && GetOptionSubMenuHelperForFeature(feature.GetLeafFeatureEnumClr(), out helper))
            {
                OptionItem item = helper.GetCurrentlySelectedOption();
                if (item != null)
                {
                    if (item.Data.ValueEnum == ValueEnum.SIGNATURE_BOOKLET_MAKER_SELECT)
                    {
                        return TextResources.IDS_SIGNATURE_BOOKLET_MAKER;
                    }
                    else
                    {
                        return TextResources.IDS_DFA_FINISHER_PROFILE;
                    }
                }
            }
            return base.GetDisplayStringFromDataSource(type, feature);
        }

        private bool IsDfaSupportedAndEnabled()
        {
            OptionSubMenuHelper helper;
            // DFA counts as supported when a helper exists for the fold feature, and as enabled
            // when that helper's state is anything but DISABLED.
            return    GetOptionSubMenuHelperForFeature(FeatureEnum.FINISHING_FOLD_DFA, out helper) 
                   && helper.GetState() != StateEnum.DISABLED;
        }
        
        private bool IsTwoSidedTrimSupportedAndEnabled()
        {
            // Support is judged by a binding for the toggle feature, but its enabled state comes
            // from the state manager's entry for the toggle's UI id.
            OptionFeatureDataBinding twoSidedTrimToggleSettingsBinding = GetBindingForFeature(FeatureEnum.APPLICATION_TWO_SIDED_TRIM_TOGGLE_MODE) as OptionFeatureDataBinding;
            if (twoSidedTrimToggleSettingsBinding != null)
            {
                return _viewModelServices.GetStateManager().GetStateForId("ui-two-sided-trim-toggle")!= StateEnum.DISABLED;
            }
            return false;
        }

        protected override bool IsSelectedOptionsSubMenu(OptionsMenuItemData optionsMenuItemData, OptionSubMenuHelper helper)
        {
            // The summary here is for paper cover, which is treated as if it were the Trim Finishing feature (otherwise, the Advanced Finishing menu would appear as a submenu of itself).  
            OptionSubMenuHelper twoSidedTrimHelper = null;
            // When the trim finishing selection is not two-sided trim, or its helper is missing,
            // the base decision is used.
            if (GetOptionSubMenuHelperForFeature(FeatureEnum.TRIM_FINISHING_SELECTIONS, out twoSidedTrimHelper))
            {
                OptionItem currentTwoSidedTrimOption = twoSidedTrimHelper.GetCurrentlySelectedOption();
                if (currentTwoSidedTrimOption != null && currentTwoSidedTrimOption.Data.ValueEnum == ValueEnum.TRIM_FINISHING_MODE_TWO_SIDED_TRIM)
                {
                    return false; // if current two-sided trim selection is an option, assume we're the source tile for the 2 sided trim setting that is "bogging down" our menu summary
                }
            }
            return base.IsSelectedOptionsSubMenu(optionsMenuItemData, helper);
        }
    }
}
