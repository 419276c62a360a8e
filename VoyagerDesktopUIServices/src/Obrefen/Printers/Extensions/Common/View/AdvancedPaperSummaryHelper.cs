using System.Collections.Generic;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;

namespace Obrefen.Printers.Extensions.Common.View
{
    /// <summary>
    /// Paper summary helper that only changes how a feature is mapped to its summary line.
    /// </summary>
    internal class AdvancedPaperSummaryHelper : PaperBaseSummaryHelper
    {

        /// Constructor 
        public AdvancedPaperSummaryHelper(SummaryData data, string actionContext, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options) :
            base(data, actionContext, viewModelServices, dataSource, options)
        {
        }

        /// Gets the summary line for the feature; covers source is mapped to the covers color line.
        public override SummaryLineItem GetSummaryLineByFeatureEnum(FeatureEnum eFeature)
        {
            // Covers source has no line of its own here; focusing it highlights the covers colour
            // line instead.
            if (eFeature == FeatureEnum.xrxCoversSource)
            {
                //if covers source is the one being focused, the focused line should be coversColor
                return base.GetSummaryLineByFeatureEnum(FeatureEnum.xrxCoversColor);
            }
            return base.GetSummaryLineByFeatureEnum(eFeature);
        }
    }
}
