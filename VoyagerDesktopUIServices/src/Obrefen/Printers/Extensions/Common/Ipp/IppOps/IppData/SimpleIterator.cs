using System;
using System.Threading;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    /// <summary>
    /// A forward-only iterator over an iSimpleIteratorSupport container, using a fixed snapshot of
    /// its size and counter.
    /// </summary>
    public class SimpleIterator : iSimpleIterator
    {
        private iSimpleIteratorSupport container;
        private int currentLocation;
        private int elementCount;
        private int modCount;
        private static readonly int ZERO = 0;

        public SimpleIterator(iSimpleIteratorSupport container)
        {
            this.container = container;
            currentLocation = ZERO;
            // The size is captured once; elements added later are not visited, and next() refuses
            // to run once the counter changes.
            elementCount = container.size();
            modCount = container.ModCount;
        }

        // returns true if the iteration has more elements
        public bool hasNext()
        {
            if (currentLocation < elementCount)
                return true;
            else
                return false;
        }

        // returns the next element in the iteration
        public object next()
        {
            // Any change to the container since construction invalidates the iterator, including a
            // change made through this iterator's own add().
            if (stateChange())
                throw new AbandonedMutexException("Simple Iterator - this iteration is not valid, the container state has changed");

            if (currentLocation < elementCount)
                return container.get(currentLocation++);
            else
                throw new NotSupportedException("Simple Iterator - next element does not exist");
        }

        // adds the element to the container
        public void add(object objectToAdd)
        {
            // This call normally bumps the container's counter, which would make later next()
            // calls throw.
            container.add(objectToAdd);
        }

        // returns the first element in the container 
        // note it also sets the iterator to the first element
        public object firstElement()
        {
            // This rewinds without checking the counter or the size, so on an empty container it
            // relies on container.get to report the missing element.
            currentLocation = ZERO;
            return container.get(currentLocation++);
        }

        // returns true if the container has changed since the iterator was created
        private bool stateChange()
        {
            if (modCount == container.ModCount)
                return false;
            else
                return true;
        }
    }
}
