namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// Reads and writes attribute values of an attribute group or collection by attribute name and element index.
    /// </summary>
    public interface iAttrPrimitives
    {
    }
}
