namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// An integer or enum value.
    /// </summary>
    public interface iIntegerValue : iValueElement
    {
        int Value { get; set; }
    }
}
