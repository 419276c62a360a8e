namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// A forward-only iterator over the elements of an iSimpleIteratorSupport container.
    /// </summary>
    public interface iSimpleIterator
    {
        bool hasNext();

        object next();

        object firstElement();
    }
}
