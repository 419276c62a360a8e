namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// An out-of-band value (unsupported, unknown, no-value and the like); only its syntax tells them apart.
    /// </summary>
    public interface iOutOfBandValue : iValueElement
    {

    }
}
