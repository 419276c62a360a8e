namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// The IPP side of iAttrPrimitives.
    /// </summary>
    public interface iAttrPrimitivesIPP : iAttrPrimitives
    {
    }
}
