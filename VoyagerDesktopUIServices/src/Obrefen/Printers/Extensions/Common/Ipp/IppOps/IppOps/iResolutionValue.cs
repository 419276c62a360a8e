namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// A resolution value: cross-feed, feed and units.
    /// </summary>
    public interface iResolutionValue : iValueElement
    {
        int CrossFeedDirValue { get; set; }

        int FeedDirValue { get; set; }

        byte UnitsValue { get; set; }
    }
}
