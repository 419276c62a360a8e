namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// The ordered value elements of one attribute.
    /// </summary>
    public interface iAttributeValue : iSimpleIteratorSupport
    {
        iValueElement getValueElement(int index);

        void addValueElement(iValueElement valueElement);

        bool removeValueElement(iValueElement valueElement);

        bool isMixed();

        iAttributeValue copy();
    }
}
