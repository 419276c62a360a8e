using System;
using System.Collections;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    /// <summary>
    /// Attributes are kept in order; lookup by name goes through a table that is rebuilt whenever
    /// ModCount changes after it was built.
    /// </summary>
    public class AttributeGroup: Group, iAttributeGroup, iSimpleIteratorSupport
    {
        private string name = "";
        private int modCountWhenLookUpWasCreated;
        private Hashtable nameLookUpTable;
        #region "Variable Group Tag "
        private byte groupTag;
        #endregion

        public AttributeGroup() 
        {
            modCountWhenLookUpWasCreated = 0;
            // 15 is the default tag for groups created without one.
            groupTag = 15;
        }

        public AttributeGroup(string name)
        {
            modCountWhenLookUpWasCreated = 0;
            groupTag = 15;

            if (name == null)
            {
                this.name = "";
                return;
            }


            this.name = name;
        }

        /// <summary>
        /// Create an AttributeGroup with a tag; its name is taken from the tag
        /// </summary>
        /// <param name="tag"></param>
        public AttributeGroup(byte tag)
        {
            modCountWhenLookUpWasCreated = 0;
            groupTag = tag;
            name = DelimiterTag.getTagName(tag);
        }
        

        /// <summary>
        /// Get the number of elements contained in this group
        /// </summary>
        public new int size()
        {
            return base.size();
        }

        /// <summary>
        /// Find the group tag for this group
        /// </summary>
        public byte GroupTag
        {
            get { return groupTag;}
        }

        /// <summary>
        /// Add an attribute to this attribute group object
        /// </summary>
        /// <param name="attribute"></param>
        public void addAttribute(iAttribute attribute)
        {
            addObject(attribute);
        }

        /// <summary>
        /// Add an attribute to this group 
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="index"></param>
        public void addAttribute(iAttribute attribute, int index)
        {
            addObject(attribute, index);
        }

        /// <summary>
        /// Get the attribute at the specified index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public iAttribute getAttribute(int index)
        {
            iAttribute attribute = (iAttribute) (get(index));
            return attribute;
        }


        /// <summary>
        /// Return the object based on the attrName. If its not present it throws and exception
        /// </summary>
        /// <param name="attrName"></param>
        /// <returns></returns>
        public iAttribute getAttribute(string attrName)
        {
            // A stale table is rebuilt; with a matching count and no table yet, nothing has been
            // added, so the lookup fails at once.
            if (modCountWhenLookUpWasCreated != ModCount)
            {
                nameLookUpTable = makeAttrNameLookUpTable();
            }
            else
            {
                if (nameLookUpTable == null)
                {
                    // A missing name is reported by exception, not null; callers should check
                    // containsAttribute first.
                    throw new ArgumentException("E103 - The requested Attribute does not exit - "+attrName);
                }
            }
            iAttribute attr = (iAttribute) nameLookUpTable[attrName];
            if (attr == null)
            {
                throw new ArgumentException("E103 - The requested Attribute does not exit - " + attrName);
            }

            return attr;
        }

        public bool removeAttribute(iAttribute attribute)
        {
            return remove(attribute);
        }
     

        public iAttributeGroup copy()
        {
            iAttributeGroup groupCopy = new AttributeGroup(groupTag);
            // The copy takes this group's name even when it differs from the name derived from the
            // tag.
            groupCopy.Name = name;

            iSimpleIterator iter = iterator();
            while (iter.hasNext())
            {
                iAttribute attribute = ((iAttribute)iter.next()).copy();
                groupCopy.addAttribute(attribute);
            }
            return groupCopy;
        }

        /// <summary>
        /// Get the name of the attribute group / set a name for the attribute group
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                if (value == null)
                {
                    name = "";
                    return;
                }
                name = value;
            }
        }

        public override string ToString()
        {
            return name;
        }


        /// <summary>
        /// Add an attribute to this attributeGroup
        /// </summary>
        /// <param name="attribute"></param>
        public override void add(Object attribute)
        {
            if (attribute is iAttribute)
            {   addObject(attribute);
                return;}
            
            throw new ArgumentException();
        }

        /// <summary>
        /// Add an attribute to this attribute group at certain index
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="index"></param>
        public override void add(Object attribute, int index)
        {
            if (attribute is iAttribute)
            {   addObject(attribute, index);
                return;
            }
            throw new ArgumentException();
        }

        /// <summary>
        /// Find the Keys of this Attribute Lookup table
        /// </summary>
        /// <returns></returns>
        public string[] getListOfAttributeNames()
        {
            if (modCountWhenLookUpWasCreated != ModCount)
            {
                nameLookUpTable = makeAttrNameLookUpTable();
            }
            else
            {
                if (nameLookUpTable == null)
                {
                    // An unchanged, never-built table returns a single empty string rather than an
                    // empty array.
                    string[] noAttrs = {""};
                    return noAttrs;
                }
            }

            // Hashtable key order is unspecified, so names do not follow attribute order.
            ICollection keys = nameLookUpTable.Keys;
            string[] arrayOfAttrNames = new string[keys.Count];
            int index = 0;
            foreach (Object key in keys)
            {
                arrayOfAttrNames[index] = key.ToString();
                ++index;
            }
             
            return arrayOfAttrNames;
        }


        /// <summary>
        /// Check whether the attributeName is contained in this Group. 
        /// </summary>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public bool containsAttribute(String attributeName)
        {
            if (modCountWhenLookUpWasCreated != ModCount)
            {   nameLookUpTable = makeAttrNameLookUpTable();
            }
            else
            {
                if (nameLookUpTable == null)
                {
                    return false;
                }
            }

            return nameLookUpTable.ContainsKey(attributeName);
        }

        /// <summary>
        /// Builds the lookup table from attribute names to attributes;
        /// only the first attribute with a given name is kept.
        /// </summary>
        /// <returns></returns>
        private Hashtable makeAttrNameLookUpTable()
        {
            // The count is recorded first, so the table matches the contents as of this call.
            modCountWhenLookUpWasCreated = ModCount;
            iAttribute attr;
            string attrName;

            int attrListSize = size();
            // The capacity is about 1.35 times the count, for example 20 attributes give 27.
            int tableSize = (int)(1.35 * attrListSize);
            Hashtable hash = new Hashtable(tableSize);

            for (int i = 0; i < attrListSize; i++)
            {
                attr = getAttribute(i);
                attrName = attr.Name;
                // With duplicate names only the first attribute can be found by name; later ones
                // are reachable only by index.
                if( !hash.ContainsKey(attrName )) {
                    hash.Add(attrName,  attr);
                }
            }
            return hash;
        }
    }
}
