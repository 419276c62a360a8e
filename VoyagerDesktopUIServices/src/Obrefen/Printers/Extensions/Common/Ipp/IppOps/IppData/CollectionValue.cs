using System;

using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    // CollectionValue : This class is responsible for containing a group of Attributes. The class allows
    // for individual attributes to be added to the attribute group. 
    public class CollectionValue : iCollectionValueAbstract
    {

        // variables
        private IppSyntax ippSyntax;
        private iAttributeGroup attributeGroup;

        // default constructor
        public CollectionValue()
        {
            ippSyntax = IppSyntax.COLLECTION;
            // An empty group is created so that every member below can delegate to it without a
            // null check.
            attributeGroup = new AttributeGroup();

        }

        // constructor
        // @param     attributeGroup      AttributeGroup      
        public CollectionValue(iAttributeGroup attributeGroup)
        {
            ippSyntax = IppSyntax.COLLECTION;
            // A null group is replaced with an empty one, giving the same state as the default
            // constructor.
            if (attributeGroup == null)
                this.attributeGroup = new AttributeGroup();
            else
                this.attributeGroup = attributeGroup;
        }

        // get the declared type of the value element : IppSyntax
        public IppSyntax Syntax
        {
            get
            {
                return ippSyntax;
            }
        }

        // get string value
        // @returns string value
        public string getStringValue()
        {
            // Returns a count summary rather than the members, e.g. "Contains 3 Member Attributes"
            // for three members.
            return "Contains " + this.size().ToString() + " Member Attributes";
        }

        // get size of container
        // @returns number of attributes in the
        // attribute group
        public int size()
        {
            return attributeGroup.size();
        }

        // get index of element
        // @returns index of Attribute
        public int indexOf(object element)
        {
            return attributeGroup.indexOf(element);
        }

        // get attribute
        // @returns Attribute
        // index indicates its location in the 
        // Attribute Group
        public iAttribute getAttribute(int index)
        {
            return attributeGroup.getAttribute(index);

        }

        // get attribute
        // @returns Attribute
        // If the Attribute Name does not exist, null will be returned
        public iAttribute getAttribute(string name)
        {
            return attributeGroup.getAttribute(name);

        }

        // add attribute
        // Add the Attribute to the end of the CollectionValue
        public void addAttribute(iAttribute attribute)
        {
            attributeGroup.addAttribute(attribute);
        }

        // get list of attributes
        // Get the list of the current attributes as a list of strings.
        // @returns     string[]        
        public string[] getListOfAttributeNames()
        {
            return attributeGroup.getListOfAttributeNames();
        }

        // contains Attribute?
        // @returns true, container the attribute, false otherwise
        public bool containsAttribute(string attributeName)
        {
            return attributeGroup.containsAttribute(attributeName);
        }

        // remove Attribute
        // @returns true if Attribute found and removed
        // false if not ( or failed)
        public bool removeAttribute(iAttribute attribute)
        {
            return attributeGroup.removeAttribute(attribute);
        }

        // attribute group
        public iAttributeGroup AttributeGroup
        {
            get
            {
                return attributeGroup;
            }

            set
            {
                // A null assigned here is stored as is, unlike in the constructor, and later calls
                // would then throw NullReferenceException.
                attributeGroup = value;
            }
        }

        // copy (deep) the value element object
        public iValueElement copy()
        {
            // Wraps the copy made by the group, so the result has no link to this group as long as
            // that copy is deep.
            return new CollectionValue(attributeGroup.copy());

        }

        // from the iSimpleIteratorSupport interface, returns the listIterator
        public iSimpleIterator iterator()
        {
            return attributeGroup.iterator();
        }

        // from the iSimpleIteratorSupport interface, returns the for the specified index
        public object get(int index)
        {
            return attributeGroup.get(index);
        }

        // from the iSimpleIteratorSupport interface, adds the object to the end of the collection
        public void add(object attribute)
        {
            // The group is cast to iSimpleIteratorSupport; if it does not implement it, the cast
            // gives null and the call throws NullReferenceException.
            try
            {
                (attributeGroup as iSimpleIteratorSupport).add(attribute);

            }

            catch (NotSupportedException ne)
            {
                // Rethrowing with "throw ne" resets the stack trace to this method.
                throw ne;
            }
        }

        // from the iSimpleIteratorSupport interface, adds the object to the specified index
        public void add(object attribute, int index)
        {
            try
            {
                (attributeGroup as iSimpleIteratorSupport).add(attribute, index);

            }

            catch (NotSupportedException ne)
            {
                throw ne;
            }
        }

        // from the iSimpleIteratorSupport interface, remove the object at the specified index
        public object remove(int index)
        {
            // Delegates through the same cast as add, so the group must implement
            // iSimpleIteratorSupport.
            return (attributeGroup as iSimpleIteratorSupport).remove(index);
        }

        // from the iSimpleIteratorSupport interface, remove the specified object
        public bool remove(object obj)
        {
            return (attributeGroup as iSimpleIteratorSupport).remove(obj);
        }

        // from the iSimpleIteratorSupport interface, get the modification counter
        public int ModCount
        {
            get
            {

                // SimpleIterator compares this counter with its snapshot to detect changes made
                // after it was created.
                return attributeGroup.ModCount;
            }
        }
    }
}
