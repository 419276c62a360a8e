namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// A rangeOfInteger value.
    /// </summary>
    public interface iRangeOfIntValue : iValueElement
    {
        int MinValue { get; set; }

        int MaxValue { get; set; }
    }
}
