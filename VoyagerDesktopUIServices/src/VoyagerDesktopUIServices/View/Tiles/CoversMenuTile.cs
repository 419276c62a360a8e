/*
 * Builds a covers summary whose helper comes from the summary factory and is stored twice: once as
 * the paper helper and once as the base's summary helper. On every feature property change, it
 * runs inside an execution context labelled with the property and feature. It refreshes the
 * summary after user input only for CurrentValue, then updates the automation value.
 */
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using VoyagerDesktopUIServices.ViewModel.Data;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Summary with menu for the covers: which covers, and the paper of each, summarized by the
    /// covers summary helper whenever a value changes.
    /// </summary>
    internal class CoversMenuTile : PaperBaseTile
    {
        public CoversMenuTile(SummaryWithMenuMoleculeData data, Dictionary<FeatureEnum, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(data, dataBindings, viewModelServices)
        {
        }

        protected override void CreateSummaryHelper()
        {
            _paperSummaryHelper = (PaperBaseSummaryHelper)SummaryHelper.ConstructSummaryHelper(_data.SummaryData, _viewModelServices, this, _data.Options, _data.ActionContext, null);
            TheSummaryHelper = _paperSummaryHelper;
        }

        protected override void OnFeaturePropertyChanged(FeatureEnum eFeature, string property)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.EC_UIS_MISC, "{0} for {1}", property ?? "", FeatureIdClr.GetCpssStringFromFeatureEnum(eFeature)))
            {
                if (property == "CurrentValue")
                {
                    _paperSummaryHelper.UpdateSummaryAfterUserInput(eFeature);
                }
                // Runs for every property name, not only CurrentValue.
                UpdateAutomationValueProperty();
            }
        }
    }
}
