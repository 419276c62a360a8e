using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// Builds the molecule containers of windows, dialogs, tabs and child containers from the UI
    /// data, and answers the other questions that are read from it.
    /// </summary>
    public interface IUIBuilder
    {
        /// <summary>
        /// Builds (and registers under its id) the molecule container for a window, dialog or
        /// child container id.
        /// </summary>
        MoleculeContainer BuildUI(string sContainerId);

        MoleculeContainerData GetDataForContainer(string sContainerId);

        List<FeatureSetEnum> GetOrderedFeatureSets(string featureSetOrderingId);

        SummaryData GetSummaryDataForFeatureSet(string featureSetOrderingId, string featureSetId);

        Dictionary<FeatureIdentifierClr, RestrictionData> GetRestrictionData(string restrictionOrderingId);
    }
}
