/*
 * Turns the UI builder's summary for one feature set into a FeatureSetSummaryData that pairs the
 * summary with a flat list of every option found in its items. It also passes through the
 * builder's ordered feature-set list for the same ordering id. The mapper keeps no state beyond
 * the UI services it was given.
 */
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Utility
{
    public class FeatureSetToSummaryMapper
    {
        public FeatureSetToSummaryMapper(IUIServices uiServices)
        {
            _uiServices = uiServices;
        }

        public FeatureSetSummaryData GetSummaryDataForFeatureSet(string featureSetOrderingId, FeatureSetEnum eFeature)
        {
            // The enum is sent to the builder by its name through ToString, so the builder must
            // know feature sets by their enum names.
            SummaryData summaryData = _uiServices.GetUIBuilder().GetSummaryDataForFeatureSet(featureSetOrderingId, eFeature.ToString());

            if (summaryData == null)
            { 
                // Callers get null, not an empty summary, when the builder has nothing for this
                // feature set.
                return null;
            }

            List<OptionData> options = new List<OptionData>();

            foreach (SummaryItemData item in summaryData.SummaryItems)
            {
                // Items without options add nothing, and options are appended in item order with
                // duplicates kept.
                if (item is SummaryItemWithOptionsData)
                {
                    SummaryItemWithOptionsData summaryItemWithOptionsData = item as SummaryItemWithOptionsData;
                    options.AddRange(summaryItemWithOptionsData.Options);
                }
            }

            return new FeatureSetSummaryData(eFeature, summaryData, options);
        }

        public List<FeatureSetEnum> GetOrderedFeatureSets(string featureSetOrderingId)
        {
            return _uiServices.GetUIBuilder().GetOrderedFeatureSets(featureSetOrderingId);
        }

        private IUIServices _uiServices;
    }

    /// <summary>
    /// Immutable result holder: all three properties are set only by this constructor.
    /// </summary>
    public class FeatureSetSummaryData
    {
        public FeatureSetSummaryData(FeatureSetEnum eFeature, SummaryData summaryData, List<OptionData> options)
        {
            FeatureSet = eFeature;
            Summary = summaryData;
            Options = options;
        }

        public FeatureSetEnum FeatureSet { get; private set; }
        public SummaryData Summary { get; private set; }
        public List<OptionData> Options { get; private set; }
    }
}
