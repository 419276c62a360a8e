/*
 * Pairs an attribute name with a list of value elements and derives the attribute's type from that
 * list. getType looks at how many elements there are and at the first element's syntax, and it
 * only asks the value list whether it is mixed when there is more than one element. Constructors
 * and setters reject a null name or value, except the default constructor. That constructor leaves
 * the name null but supplies an empty value list.
 */
using System;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    public class IppAttribute : iAttribute
    {
        /// <summary>
        /// Stays null after the default constructor until Name is assigned.
        /// </summary>
        private string name;
        private iAttributeValue attributeValue;

        public IppAttribute()
        {
            //by default there's always a valueElement
            attributeValue = new AttributeValue();
        }

        /// <summary>
        /// Sets the name and the AttrValue
        /// </summary>
        public IppAttribute(string name, iAttributeValue attributeValue)
        {
            if( name == null || attributeValue == null)
            {
                throw new ArgumentNullException("E101 - Constructor input parameter is a null String ");
            }
            this.name = name;
            this.attributeValue = attributeValue;
        }

        /// <summary>
        /// Sets the name and ValueElement
        /// </summary>
        public IppAttribute(string name, iValueElement valueElement)
        {
            if( name == null || valueElement == null)
            {
                throw new ArgumentNullException("E101 - Constructor input parameter is a null String ");
            }
            this.name = name;
            attributeValue = new AttributeValue(valueElement);
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("E101 - Constructor input parameter is a null String ");
                }
                name = value;
            }

        }

        public AttributeType getType()
        {
            // For example, zero elements give EMPTY, one integer gives SINGLE, and three integers
            // of the same syntax give ONE_SET_OF_SINGLE.
            int size = attributeValue.size();
            if ( size == 0 )
            {   return AttributeType.EMPTY; }
            
            IppSyntax attrSyntaxType = attributeValue.getValueElement(0).Syntax;
            bool oneSetOfValues = false;

            if (size > 1)
            {
                oneSetOfValues = true;
            }
            
            if (oneSetOfValues)
            {
                // The collection test runs before isMixed. So a set whose first element is a
                // collection is reported as ONE_SET_OF_COLLECTION whatever syntax the later
                // elements have.
                if (attrSyntaxType.equals(IppSyntax.COLLECTION))
                {   return AttributeType.ONE_SET_OF_COLLECTION; }
                if (attributeValue.isMixed())
                { return AttributeType.ONE_SET_OF_MIXED;}

                return AttributeType.ONE_SET_OF_SINGLE;
            }//end multiple values

            // Only one element remains at this point, so a single collection or a single plain
            // value are the only cases left.
            if (attrSyntaxType.equals(IppSyntax.COLLECTION))
            {   
                return AttributeType.COLLECTION; 
            }

            return AttributeType.SINGLE;
        }

        public iAttributeValue AttributeValue
        {
            get { return attributeValue; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("E101 - Constructor input parameter is a null String ");
                }
                attributeValue = value;
            }
        }

        public iAttribute copy()
        {
            // Goes through the checked constructor, so copying an attribute whose name was never
            // set throws ArgumentNullException.
            iAttribute copiedAttr = new IppAttribute(Name, AttributeValue.copy());
            return copiedAttr;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
