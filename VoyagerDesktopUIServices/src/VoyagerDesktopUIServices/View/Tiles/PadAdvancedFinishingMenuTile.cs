using System.Collections.Generic;

using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.ViewModel.Data;
using CoreInterop;
using static Obrefen.Printers.Extensions.Common.Data.SummaryItemData;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Advanced-finishing menu that disables itself when the finishing option offers a single
    /// choice and neither DFA nor pad printing is available.
    /// </summary>
    class PadAdvancedFinishingMenuTile : SummaryWithMenuTile
    {
        #region Private Data Members

        private PadAdvancedFinishingSummaryHelper _padAdvancedFinishingSummaryHelper;
        private bool _isEnabled = true;

        #endregion

        public PadAdvancedFinishingMenuTile(SummaryWithMenuMoleculeData data, Dictionary<FeatureEnum,DataBindingBase> dataBindings,IViewModelServices viewModelServices)
            : base(data, dataBindings, viewModelServices, null)
        {
        }

        /// <summary>
        /// Override of create summary helper method
        /// </summary>
        protected override void CreateSummaryHelper()
        {
            // The explicit cast throws if ConstructSummaryHelper returns another helper type for
            // this summary data.
            _padAdvancedFinishingSummaryHelper =(PadAdvancedFinishingSummaryHelper)SummaryHelper.ConstructSummaryHelper(_data.SummaryData, _viewModelServices, this,_data.Options);
            TheSummaryHelper = _padAdvancedFinishingSummaryHelper;
        }
        
        /// <summary>
        /// See if the binding is enabled
        /// </summary>
        public override bool IsEnabled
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
                    // A change in enablement is also pushed through the ValueStates path, which
                    // re-evaluates IsEnabled. This stays finite because the setter ignores equal
                    // values.
                    OnFeaturePropertyChanged(FeatureEnum.none, "ValueStates");
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        /// <summary>
        /// Override of base build PadAdvancedFinishingMenuTile
        /// </summary>
        public override void BuildUI()
        {
            base.BuildUI();
            
            //Set values for Punch and Dfa
            OnFeaturePropertyChanged(FeatureEnum.finishingoption, "CurrentValue");
            OnFeaturePropertyChanged(FeatureEnum.none, "ValueStates");
        }

        /// <summary>
        /// Called when the feature it's watching has changed
        /// </summary>
        /// <param name="eFeature">Feature that the view model had published a change</param>
        /// <param name="property">Property that the change occurred, ie: display string, current value, state changed, etc.</param>
        protected override void OnFeaturePropertyChanged(FeatureEnum eFeature, string property)
        {
            // Wraps handling in an execution context labelled with the property and feature. A
            // null property is logged as an empty string.
            using (new ObrefenExecutionContext(ExecutionContextEnum.EC_UI_CREATION, "{0} for {1}", property ?? "", FeatureIdClr.GetCpssStringFromFeatureEnum(eFeature), ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {
                if (property == "CurrentValue")
                {
                    //Update the display list
                    _padAdvancedFinishingSummaryHelper.UpdateSummaryLinesAfterUserInput();

                    UpdateAutomationValueProperty();

                    //Update the image after user input
                    TheSummaryHelper.UpdateSummaryImageBasedOnCurrentValues();
                }

                else if (property == "ValueStates")
                {
                    OptionSubMenuHelper helper;
                    if (GetOptionSubMenuHelperForFeature(FeatureEnum.finishingoption, out helper))
                    {
                        // With several enabled finishing values the menu stays enabled. With only
                        // one, it depends on DFA or pad support.
                        if (helper.IsOnlyOneValueEnabled())
                        {
                            //See if there is Dfa support and its enabled
                            bool isEnabled = IsDfaSupportedAndEnabled() ;

                            if (!isEnabled)
                            {
                                //See will be enabled if Pad printing is supported
                                isEnabled = IsPadPrintingSupportedAndEnabled();
                            }

                            //isEnabled will be false if none of the button options above are supported
                            IsEnabled = isEnabled;
                        }
                        else
                        {
                            //An option is available so this control is visible still
                            IsEnabled = true;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Method for getting a display text
        /// </summary>
        /// <returns>A string which is displayed</returns>
        public override string GetDisplayStringFromDataSource(SummaryItemType type,FeatureIdentifierClr feature)
        {
            OptionSubMenuHelper helper;
            if (type == SummaryItemType.DFA_FINISHING)
            {
                if (GetOptionSubMenuHelperForFeature(feature.GetLeafFeatureEnumClr(), out helper))
                {
                    OptionItem selectedOption = helper.GetCurrentlySelectedOption();
                    if (selectedOption != null)
                    {
                        // A signature booklet maker gets its own label. Any other selected DFA
                        // value shows the generic finisher profile text.
                        if (selectedOption.Data.ValueEnum == ValueEnum.dfa_signature_booklet_maker)
                        {
                            //SBM defined
                            return TextResources.TextResources.IDS_SIGNATURE_BOOKLET_MAKER;
                        }
                        else
                        {
                            return TextResources.TextResources.IDS_DFA_FINISHER_PROFILE;
                        }
                    }
                }

            }
            //Not a "special case" use Base method to get display string
            return base.GetDisplayStringFromDataSource(type, feature);
        }

        #region Private Methods

        private bool IsDfaSupportedAndEnabled()
        {
            //DFA helper is not the parent adapter but rather it is part of the
            //pad advanced finishing submenu, so grap it from within the submenu
            OptionSubMenuHelper helper;
            // Needs both a DFA submenu helper and a state other than DISABLED. A missing helper
            // counts as not supported.
            return ((GetOptionSubMenuHelperForFeature(FeatureEnum.dfa_advanced_finishings, out helper)) &&
                     (helper.GetState() != StateEnum.DISABLED));
        }

        private bool IsPadPrintingSupportedAndEnabled()
        {
            OptionFeatureDataBinding padBinding = GetBindingForFeature(FeatureEnum.padding) as OptionFeatureDataBinding;
            // Pad printing needs an option binding for padding and a "ui-pad-toggle" state other
            // than DISABLED.
            return padBinding != null &&
                   _viewModelServices.GetStateManager().GetStateForId("ui-pad-toggle") != StateEnum.DISABLED;
        }

        #endregion Private Methods

        #region Override Methods

        /// <summary>
        /// Metod to determine if parameter submenu is a selected options menu
        /// Override of base class to handle special cases when a PAD option is selected however device does not
        /// currently support DFA. In that case the summary and its submenus will need to show the values
        /// in the dfa options that we want selected.
        /// </summary>
        /// <param name="optionsMenuItemData">submenu</param>
        /// <param name="helper">helper used to link to model</param>
        /// <returns>true is submenu is selected options menu else false</returns>
        override protected bool IsSelectedOptionsSubMenu(OptionsMenuItemData optionsMenuItemData, OptionSubMenuHelper helper)
        {
            //Since this is PAD ADVANCED FINISHING paper size summary on the root SUMMARY with MENU tile
            //see what kind of advanced finishing is selected
            OptionSubMenuHelper dataBindingHelper;
            if (GetOptionSubMenuHelperForFeature(FeatureEnum.pad_advanced_finishing, out dataBindingHelper))
            {
                //See if default punch is selected and print summary if so
                OptionItem selectedOption = dataBindingHelper.GetCurrentlySelectedOption();
                // When default punch is the selected advanced finishing, no submenu is reported as
                // the selected-options menu.
                if ((selectedOption != null) &&
                    (selectedOption.Data.ValueEnum == ValueEnum.default_punch))
                {
                    return false;
                }
            }

            //Otherwise call base method
            bool isSelectedItemsSubMenu = base.IsSelectedOptionsSubMenu(optionsMenuItemData, helper);

            return isSelectedItemsSubMenu;
        }
             
        #endregion   Override Methods
    }
}
