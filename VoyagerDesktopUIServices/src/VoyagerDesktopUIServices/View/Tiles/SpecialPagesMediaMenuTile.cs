using System.Windows;

using static ObbeNo.DataModelIdsClr;
using CoreInterop;

using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;

using VoyagerDesktopUIServices.View.Templates;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.ViewModel.Data;

using System.Collections.Generic;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// This tile is a media picker with summary, for the Special Pages configuration window.
    /// 
    /// This is nearly identical to PaperMenuTile, however it overrides a few distinct behaviors.
    /// 1) Instead of displaying "Auto Select", it will display the cover stock type.  This may mean Auto Select or may be matching the non-cover stock.
    /// 2) The summary view will need to look at the special pages services in addition to the MFD features for data.
    /// 3) When the media menu opens up, there may be a need to disable certain attribute icons when not applicable to the given special page item (cover) stock. 
    /// </summary>
    internal class SpecialPagesMediaMenuTile : PaperBaseTile
    {
        /// <summary>
        /// Stays null when the dictionary has no LAST_INSERTER_USED binding, or when that binding
        /// is not an OptionFeatureDataBinding; the sub-menu check then falls through to the base
        /// rule.
        /// </summary>
        private OptionFeatureDataBinding _inserterBinding = null;

        public SpecialPagesMediaMenuTile(SummaryWithMenuMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(data, dataBindings, viewModelServices)
        {
            DataBindingBase binding = GetBindingForFeature(FeatureEnum.LAST_INSERTER_USED);
            if (binding != null)
            {
                _inserterBinding = binding as OptionFeatureDataBinding;
            }
        }

        protected override void CreateSummaryHelper()
        {
            // The constructed helper is cast directly, so this summary data must produce a
            // SpecialPagesMediaSummaryHelper or the cast throws here.
            _paperSummaryHelper = (SpecialPagesMediaSummaryHelper)SummaryHelper.ConstructSummaryHelper(_data.SummaryData, _viewModelServices, this, this._data.Options, this._data.ActionContext, null);
            this.TheSummaryHelper = _paperSummaryHelper;
        }

        public override void BuildUI()
        {
            base.BuildUI();

            // Called with no real change so the summary reflects the inserter value present when
            // the UI is built.
            OnFeaturePropertyChanged(FeatureEnum.LAST_INSERTER_USED, "CurrentValue");
        }

        protected override void OnFeaturePropertyChanged(FeatureEnum eFeature, string property)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.ExecutionContext_1a_5e_3e,
                "{0} for {1}", property ?? "", FeatureIdClr.GetCpssStringFromFeatureEnum(eFeature)))
            {
                // Change events are stored as generic FEATURE_UPDATED so we have to explicitly check the feature.
                if (property == "CurrentValue")
                {
                    (this._paperSummaryHelper as SpecialPagesMediaSummaryHelper).UpdateSummaryAfterUserInput(eFeature);
                }
                // Runs for every property name, not only CurrentValue.
                UpdateAutomationValueProperty();
            }

        }

        protected override bool IsSubMenuItemDisabled(OptionSubMenuHelper helper)
        {
            if ((helper.GetFeatureEnum() == FeatureEnum.CUSTOM_IMAGE_POSITION) ||
                (helper.GetFeatureEnum() == FeatureEnum.OUTPUT_COLOR) ||
                (helper.GetFeatureEnum() == FeatureEnum.COVER_MATERIAL) ||
                (helper.GetFeatureEnum() == FeatureEnum.IMAGE_POSITION))
            {
                // When the last inserter used is BRISQUE_PAPER_PATH, these four attribute
                // sub-menus are disabled whatever the base rule says.
                if (_inserterBinding != null && _inserterBinding.CurrentValue == ValueEnum.BRISQUE_PAPER_PATH)
                {
                    return true;
                }
            }

            return base.IsSubMenuItemDisabled(helper);
        }
    }
}
