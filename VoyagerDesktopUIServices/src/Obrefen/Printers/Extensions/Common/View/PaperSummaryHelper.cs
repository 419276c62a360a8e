using System.Collections.Generic;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View.Interfaces;

namespace Obrefen.Printers.Extensions.Common.View
{
    /// <summary>
    /// Summary helper of the paper menu: one line per paper feature, and the paper colour
    /// picture with the media type drawn over it.
    /// </summary>
    internal class PaperSummaryHelper : PaperBaseSummaryHelper
    {
        /// Constructor 
        public PaperSummaryHelper(SummaryData data, string actionContext, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options) :
            base(data, actionContext, viewModelServices, dataSource, options)
        {
        }

        /// Refreshes the line of the feature the user changed and the paper pictures.
        public override void UpdateSummaryAfterUserInput(FeatureEnum eFeature)
        {
            UpdateSummaryLineForFeature(eFeature);
            UpdateSummaryImageBasedOnCurrentValues();
        }

        /// The picture follows the paper colour and type.
        public override void UpdateSummaryImageBasedOnCurrentValues()
        {
            SetMediaImagesBasedOnColorAndType();
        }
    }
}
