using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.ViewModel.Data;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The covers summary of a perfect-bound job (the wrap-around cover); it is summarized and
    /// offered as the other covers are.
    /// </summary>
    internal class PerfectBindingCoversSummaryTile : CoversMenuTile
    {
        public PerfectBindingCoversSummaryTile(SummaryWithMenuMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(data, dataBindings, viewModelServices)
        {
        }
    }
}
