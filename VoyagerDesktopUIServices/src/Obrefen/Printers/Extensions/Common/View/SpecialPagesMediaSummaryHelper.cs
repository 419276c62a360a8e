using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View.Interfaces;

namespace Obrefen.Printers.Extensions.Common.View
{
    /// <summary>
    /// Paper summary of a special page (cover, insert or exception page media).
    /// </summary>
    internal class SpecialPagesMediaSummaryHelper : PaperSummaryHelper
    {
        /// Constructor 
        public SpecialPagesMediaSummaryHelper(SummaryData data, string actionContext, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options) :
            base(data, actionContext, viewModelServices, dataSource, options)
        {
        }
    }
}
