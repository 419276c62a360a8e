namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// A boolean value.
    /// </summary>
    public interface iBooleanValue : iValueElement
    {
        bool Value { get; set; }
    }
}
