using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View.Interfaces;

namespace Obrefen.Printers.Extensions.Common.View
{
    /// <summary>
    /// Advanced finishing summary of the pad menu (DFA and pad printing).
    /// </summary>
    internal class PadAdvancedFinishingSummaryHelper : AdvancedFinishingSummaryHelper
    {
        /// Constructor 
        public PadAdvancedFinishingSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options) :
            base(data, viewModelServices, dataSource, options)
        {
        }
    }
}
