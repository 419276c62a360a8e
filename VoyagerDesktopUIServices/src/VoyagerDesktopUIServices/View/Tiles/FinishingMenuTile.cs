/*
 * Takes everything from the summary-with-menu base except feature changes. Each change runs inside
 * an execution context labelled with the property and the feature. Only a CurrentValue change
 * redraws the summary picture from current values.
 */
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.ViewModel.Data;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Summary with menu for the basic finishing (stapling, punching, folding); its picture follows the current values.
    /// </summary>
    class FinishingMenuTile : SummaryWithMenuTile
    {
        public FinishingMenuTile(SummaryWithMenuMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(data, dataBindings, viewModelServices)
        {
        }

        protected override void OnFeaturePropertyChanged(FeatureEnum eFeature, string property)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.EC_UIS_MISC, "{0} for {1}", property ?? "", FeatureIdClr.GetCpssStringFromFeatureEnum(eFeature)))
            {
                // Any other property name leaves the picture as it is.
                if (property == "CurrentValue")
                {
                    TheSummaryHelper.UpdateSummaryImageBasedOnCurrentValues();
                }
            }
        }
    }
}
