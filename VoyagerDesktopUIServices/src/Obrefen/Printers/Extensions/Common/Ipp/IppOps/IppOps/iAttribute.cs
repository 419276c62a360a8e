namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// An attribute: a name and its values.
    /// </summary>
    public interface iAttribute
    {
        string Name { get; set; }

        iAttributeValue AttributeValue { get; set; }

        AttributeType getType();

        iAttribute copy();
    }
}
