namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    public interface ISpinTile : ITile
    {
        bool IsEnabled { get; set; }

        /// <summary>
        /// True while the value follows another feature (SYNCED state) and is not edited here.
        /// </summary>
        bool IsSynced { get; set; }
    }
}
