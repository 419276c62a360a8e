using System;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    /// <summary>
    /// Holds an attribute's value elements; whether they are mixed is cached against ModCount.
    /// </summary>
    public class AttributeValue : Group, iAttributeValue, iSimpleIteratorSupport
    {
        private bool mixedStatus;
        private int modCountWhenMixedWasEvaluated;

        public AttributeValue() 
        {
            mixedStatus = false;
            // The cache starts valid as not mixed, which holds for an empty or single value.
            modCountWhenMixedWasEvaluated = ModCount;
        }


        public AttributeValue(iValueElement valueElement)
        {
            add(valueElement);
            mixedStatus = false;
            modCountWhenMixedWasEvaluated = ModCount;

        }

        /// <summary>
        /// Get the attributeValue at the specified index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public iValueElement getValueElement(int index)
        {
            iValueElement attribute = (iValueElement)(get(index));
            return attribute;
        }

        /// <summary>
        /// Add an attribute value to this group 
        /// </summary>
        /// <param name="valueElement"></param>
        public void addValueElement(iValueElement valueElement)
        {
            add(valueElement);
        }

        /// <summary>
        /// Add an attributevalue to this group at a given index
        /// </summary>
        /// <param name="valueElement"></param>
        /// <param name="index"></param>
        public void addValueElement(iValueElement valueElement, int index)
        {
            add(valueElement, index);
        }

        /// <summary>
        /// Remove an AttributeValue from the set
        /// </summary>
        /// <param name="valueElement"></param>
        /// <returns></returns>
        public bool removeValueElement(iValueElement valueElement)
        {
            return remove(valueElement);
        }
       

        /// <summary>
        /// Check if the AttributeValue contains different type of elements
        /// </summary>
        /// <returns> true if this attribute contains different types of elements </returns>
        public bool isMixed()
        {
            if (modCountWhenMixedWasEvaluated == ModCount)
            {
                return mixedStatus;
            }

            // A single value is never mixed.
            if (size() <= 1)
            {
                mixedStatus = false;
            }
            else
            {
                bool same = true;
                mixedStatus = false;
                iSimpleIterator iter = iterator();
                // Comparison stops at the first syntax differing from its predecessor; for example
                // integer, integer, keyword is mixed.
                IppSyntax current = ((iValueElement)iter.firstElement()).Syntax;
                IppSyntax next;
                while (same && (iter.hasNext()))
                {
                    next = ((iValueElement)iter.next()).Syntax;
                    if (next.equals(current))
                    {
                        current = next;
                    }
                    else
                    {
                        same = false;
                        mixedStatus = true;
                    }
                }
                // The cache is refreshed only on this branch; the single-value branch leaves the
                // old count, so the next call evaluates again.
                modCountWhenMixedWasEvaluated = ModCount;

            }//end if multiple values contained in this object

            return mixedStatus;
        }
        public iAttributeValue copy()
        {
            iAttributeValue valueCopy = new AttributeValue();
            iSimpleIterator iter = iterator();
            while (iter.hasNext())
            {
                iValueElement ve = (iValueElement)iter.next();
                // Every element is copied so the result shares no elements with this value.
                valueCopy.addValueElement(ve.copy());
            }
            return valueCopy;
        }
        /// <summary>
        /// Add an attribute value to this group 
        /// </summary>
        /// <param name="valueElement"></param>
        public override void add(Object valueElement)
        {
            // Only value elements are accepted; anything else, including null, throws
            // ArgumentException.
            if (valueElement is iValueElement)
            {
                addObject(valueElement);
                return;
            }
            throw new ArgumentException();
        }

        /// <summary>
        /// Add an attribute value to this group at certain index
        /// </summary>
        /// <param name="valueElement"></param>
        /// <param name="index"></param>
        public override void add(Object valueElement, int index)
        {
            if (valueElement is iValueElement)
            {
                addObject(valueElement, index);
                return;
            }
            throw new ArgumentException();
        }
    }
}
