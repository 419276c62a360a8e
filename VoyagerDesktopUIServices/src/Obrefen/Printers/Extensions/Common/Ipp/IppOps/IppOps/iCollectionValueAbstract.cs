namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// A collection value whose member attributes can be walked like a container.
    /// </summary>
    public interface iCollectionValueAbstract : iCollectionValue, iSimpleIteratorSupport
    {

    }
}
