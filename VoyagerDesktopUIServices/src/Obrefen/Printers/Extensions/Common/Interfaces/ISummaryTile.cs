namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    public interface ISummaryTile : ITile
    {
        bool IsEnabled { get; set; }

        /// <summary>
        /// Recomputes the summary lines from the current feature values.
        /// </summary>
        void ReEvaluate();
    }
}
