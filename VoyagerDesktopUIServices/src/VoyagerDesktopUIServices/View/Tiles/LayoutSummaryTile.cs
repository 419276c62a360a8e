/*
 * Keeps a summary tile's image in step with its features: it builds a layout-specific summary
 * helper and redraws the summary image whenever a bound feature's CurrentValue changes.
 */
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Utility;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.View;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace VoyagerDesktopUIServices.View.Tiles
{
    class LayoutSummaryTile : SummaryWithMenuTile
    {
        public LayoutSummaryTile(SummaryWithMenuMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices, DataBindingBase configBinding = null) :
            base(data, dataBindings, viewModelServices, configBinding)
        {
            
        }

        protected override void CreateSummaryHelper()
        {
            // The shared factory picks the helper type from the summary data, and the cast throws
            // InvalidCastException if that data does not yield a LayoutSummaryHelper.
            TheSummaryHelper = (LayoutSummaryHelper)Obrefen.Printers.Extensions.Common.View.SummaryHelper.ConstructSummaryHelper(_data.SummaryData, _viewModelServices, this, _data.Options);
        }

        protected override void OnFeaturePropertyChanged(FeatureEnum eFeature, string property)
        {
            // The execution context tags the work with the property name and the feature's string
            // id, logging a null property name as empty; changes to other properties are ignored.
            using (new ObrefenExecutionContext(ExecutionContextEnum.FeaturePropertyChangedInTile, "{0} for {1}", property ?? "", CoreInterop.FeatureIdClr.GetCpssStringFromFeatureEnum(eFeature)))
            {
                if (property == "CurrentValue")
                {
                    TheSummaryHelper.UpdateSummaryImageBasedOnCurrentValues();
                }
            }
        }

    }
}
