namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// An attribute group, tagged with its delimiter tag, whose attributes can be found by index or name.
    /// </summary>
    public interface iAttributeGroup : iSimpleIteratorSupport
    {
        byte GroupTag { get; }

        string Name { get; set; }

        void addAttribute(iAttribute attribute);

        iAttribute getAttribute(int index);

        iAttribute getAttribute(string attrName);

        bool containsAttribute(string attributeName);

        bool removeAttribute(iAttribute attribute);

        string[] getListOfAttributeNames();

        iAttributeGroup copy();
    }
}
