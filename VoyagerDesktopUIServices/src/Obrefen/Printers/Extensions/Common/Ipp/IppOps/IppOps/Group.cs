/*
 * Abstract ordered collection built on an ArrayList. Subclasses supply add, and the protected
 * addObject methods that store into the list ignore null. Every removal and every non-null
 * addObject call increments modCount, which is exposed as ModCount. iterator hands this group to a
 * new SimpleIterator.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    using System.Collections;
    using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData;

    public abstract class Group : iSimpleIteratorSupport
    {
        private ArrayList arrayList;
        private int modCount;

        public Group()
        {
            this.arrayList = new ArrayList();
            this.modCount = 0;
        }

        /// <summary>
        /// Lets an instance be built around a given list and counter instead of a fresh list.
        /// </summary>
        private Group(ArrayList arrayList, int modCount)
        {
            this.arrayList = arrayList;
            this.modCount = modCount;
        }

        public int size()
        {
            return this.arrayList.Count;
        }

        /// <summary>
        /// A bad index makes ArrayList throw ArgumentOutOfRangeException, which passes out of this
        /// method unchanged.
        /// </summary>
        public object get(int index)
        {
            try
            {
                return this.arrayList[index];
            }
            catch (System.IndexOutOfRangeException e)
            {
                throw e;
            }
        }

        public int indexOf(object element)
        {
            return this.arrayList.IndexOf(element);
        }

        /// <summary>
        /// A bad index throws ArgumentOutOfRangeException before modCount changes.
        /// </summary>
        public object remove(int index)
        {
            object obj = this.arrayList[index];
            this.arrayList.RemoveAt(index);
            this.modCount += 1;
            return obj;
        }

        /// <summary>
        /// modCount rises on every call, even when obj is not in the list. ArrayList.Remove removes
        /// only the first equal element.
        /// </summary>
        public bool remove(object obj)
        {
            this.modCount += 1;
            this.arrayList.Remove(obj);
            return true;
        }

        protected internal void addObject(object obj)
        {
            if (obj == null)
            {
                return;
            }

            this.arrayList.Add(obj);
            this.modCount += 1;
        }

        /// <summary>
        /// Null is ignored before the index is checked. Otherwise index must lie in 0..size(), or
        /// Insert throws ArgumentOutOfRangeException.
        /// </summary>
        protected internal void addObject(object obj, int index)
        {
            if (obj == null)
            {
                return;
            }

            this.arrayList.Insert(index, obj);
            this.modCount += 1;
        }

        public iSimpleIterator iterator()
        {
            return new SimpleIterator(this);
        }

        public int ModCount
        {
            get { return modCount; }
        }

        public abstract void add(object objectToAdd);

        public abstract void add(object objectToAdd, int index);
    }
}
