namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// A collection value: its member attributes are held in an attribute group.
    /// </summary>
    public interface iCollectionValue : iValueElement
    {
        iAttributeGroup AttributeGroup { get; set; }
    }
}
