namespace Obrefen.Printers.Extensions.Common.View
{
    using System;
    using System.Collections.Generic;
    using Common.Data;
    using Common.Interfaces;
    using VoyagerDesktopUIServices.View;
    using Common.View.Interfaces;

    /// <summary>
    /// ColorByWords Summary Helper
    /// </summary>
    internal class ColorByWordsSummaryHelper : SummaryHelper
    {
        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorByWordsSummaryHelper" /> class.
        /// </summary>
        /// <param name="data">SummaryData</param>
        /// <param name="viewModelServices">Reference to ViewModelServices</param>
        /// <param name="dataSource">Summary Data Source</param>
        /// <param name="options">Options for Summary</param>
        public ColorByWordsSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options)
            : base(data, viewModelServices, dataSource, options, null)
        {
        }

        #endregion Public Constructor

        #region Protected Overrides

        /// <summary>
        /// Returns the height of the summary
        /// </summary>
        /// <param name="index">Index in Summary Templates</param>
        /// <returns>Height of the Summary</returns>
        protected override int GetSummaryHeight(int index)
        {
            // This variant has no header row, so it uses the no-header height constant for any
            // index.
            return VDConstants.SUMMARY_HEIGHT_NO_HEADER_1_FEATURE;
        }

        #endregion Protected Overrides
    }
}
