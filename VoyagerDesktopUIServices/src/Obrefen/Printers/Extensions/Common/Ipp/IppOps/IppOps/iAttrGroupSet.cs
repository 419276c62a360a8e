namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// A set of attribute groups, such as the job groups of a Get-Jobs response.
    /// </summary>
    public interface iAttrGroupSet : iSimpleIteratorSupport
    {
        iAttributeGroup getAttrGroup(int index);

        void addAttrGroup(iAttributeGroup attrGroup);
    }
}
