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
    /// Summary with menu for the image shift of each side; its picture follows the current values.
    /// </summary>
    class ImageShiftSummaryTile : SummaryWithMenuTile
    {
        public ImageShiftSummaryTile(SummaryWithMenuMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(data, dataBindings, viewModelServices)
        {
        }

        protected override void OnFeaturePropertyChanged(FeatureEnum eFeature, string property)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.EC_UIS_MISC, "{0} for {1}", property ?? "", FeatureIdClr.GetCpssStringFromFeatureEnum(eFeature)))
            {
                if (property == "CurrentValue")
                {
                    TheSummaryHelper.UpdateSummaryImageBasedOnCurrentValues();
                }
            }
        }
    }
}
