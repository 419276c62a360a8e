using System;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    /// <summary>
    /// The structure to store a bunch of Attribute Groups
    /// </summary>
    public class AttrGroupSet: Group, iAttrGroupSet, iSimpleIteratorSupport
    {
        /// <summary>
        /// Throws InvalidCastException if the stored object is not an attribute group, which add
        /// prevents.
        /// </summary>
        public iAttributeGroup getAttrGroup( int index ) 
        {
            iAttributeGroup attrGrp = (iAttributeGroup) get(index);
            return attrGrp;
        }

        public void addAttrGroup( iAttributeGroup attrGroup )
        {
            add( attrGroup );
        }

        /// <summary>
        /// Remove an Attribute Group from the set
        /// </summary>
        /// <param name="attrGroup"></param>
        /// <returns></returns>
        public bool removeAttrGroup(iAttributeGroup attrGroup) 
        {
            return remove(attrGroup);
        }
        

        /// <summary>
        /// Add an attribute group to AttrGrpSet.
        /// </summary>
        /// <param name="attributeGroup"></param>
        public override void add( Object attributeGroup ) 
        {
            // Only attribute groups are accepted; anything else, including null, throws
            // ArgumentException.
            if ( attributeGroup is iAttributeGroup ) {
		        addObject( attributeGroup );
		        return;
	        }
	        throw new ArgumentException();
        }

        /// <summary>
        /// Add an attribute group to TAttrGrpSet
        /// </summary>
        /// <param name="attributeGroup"></param>
        /// <param name="index"></param>
        public override void add(Object attributeGroup, int index) 
        {
            if ( attributeGroup is iAttributeGroup ) 
            {
                addObject( attributeGroup, index );
                return;
            }
            throw new ArgumentException();  	
        }//end add
    }//end of class AttrGroupSet
}//end of namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
