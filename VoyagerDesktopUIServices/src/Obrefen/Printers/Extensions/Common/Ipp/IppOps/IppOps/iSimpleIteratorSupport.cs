namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// An ordered container that a SimpleIterator can walk; ModCount changes whenever the contents change.
    /// </summary>
    public interface iSimpleIteratorSupport
    {
        int size();

        object get(int index);

        int indexOf(object element);

        void add(object objectToAdd);

        void add(object objectToAdd, int index);

        object remove(int index);

        bool remove(object obj);

        iSimpleIterator iterator();

        int ModCount { get; }
    }
}
