/*
 * Turns an IPP response buffer into attribute groups. The constructor wraps the response bytes in
 * a decoder, and nextAttribute pulls one raw attribute at a time from it. nextAttributeGroup first
 * checks that the stream opens with an operation-attributes delimiter, then builds one group,
 * which ends at the next delimiter. Callers loop while hasNextAttributeGroup is true, and it turns
 * false once an end-of-attributes tag, or a reserved tag at end of stream, has been read.
 * Collection values are nested by keeping a stack of enclosing groups and a stack of enclosing
 * collection attributes, while member attributes go into the collection's own group.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    #region Imports

    using System;
    using System.Collections;
    using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData;
    using Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack;
    using Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStackAuxiliary;
    using Obrefen.Printers.Extensions.Common.Utility;

    #endregion

    internal class DataStream
    {
        /// <summary>
        /// The IPP begin-collection and end-collection value tags, compared against each decoded
        /// attribute's tag.
        /// </summary>
        private const byte BEGIN_COLLECTION_TAG = 0x34;
        private const byte END_COLLECTION_TAG = 0x37;

        /// <summary>
        /// Holds the shared read position for all calls. Each nextAttribute call advances it, so
        /// attributes are consumed once and in order.
        /// </summary>
        internal DecodeAttributeValue decoder = null;
        internal AttrFromStream currentAttribute = null;
        /// <summary>
        /// Holds the attribute read before currentAttribute and moves on every nextAttribute call.
        /// </summary>
        internal AttrFromStream previousAttribute = null;      // For Testing
        private bool firstTimeThru;
        private bool endOfAttributeStream;

        internal DataStream(IppResponseReader ippResponse)
        {
            byte[] receiveByteBuffer = ippResponse.IppResponse;
            this.decoder = new DecodeAttributeValue(receiveByteBuffer);
            this.currentAttribute = null;
            this.firstTimeThru = true;
            this.endOfAttributeStream = false;
        }

        /// <summary>
        /// Any decoding failure is wrapped in IppStackException E207 with the original as inner
        /// exception. previousAttribute has already moved even when decoding fails.
        /// </summary>
        internal AttrFromStream nextAttribute()
        {
            this.previousAttribute = this.currentAttribute;

            try
            {
                this.currentAttribute = new AttrFromStream(this.decoder);
            }
            catch (Exception e)
            {
                throw new IppStackException("E207 - Error in decoding the IppStack Response Buffer  ", e);
            }

            return this.currentAttribute;
        }

        internal AttrFromStream CurrentAttribute
        {
            get { return this.currentAttribute; }
        }

        internal AttrFromStream PreviousAttribute
        {
            get { return this.previousAttribute; }
        }

        /// <summary>
        /// Does not look ahead in the buffer. It stays true until buildAttributeGroup has read a
        /// terminating delimiter.
        /// </summary>
        internal bool hasNextAttributeGroup()
        {
            return (!this.endOfAttributeStream);
        }

        /// <summary>
        /// Only the first call reads an attribute here, and it throws E208 unless that attribute is
        /// the operation-attributes delimiter. Every call relies on CurrentAttribute holding the
        /// delimiter that opens the group: first the checked tag, later the delimiter that ended
        /// the previous group.
        /// </summary>
        internal iAttributeGroup nextAttributeGroup()
        {
            if (this.firstTimeThru)
            {
                AttrFromStream chkAttr = null;
                try
                {
                    chkAttr = this.nextAttribute();
                    byte tag = chkAttr.Tag;
                }
                catch (IppStackException e)
                {
                    throw e;
                }

                if (chkAttr.Tag != DelimiterTag.OPERATION_ATTRIBUTES_TAG)
                {
                    throw new IppStackException("E208 - First element in the Data Stream is not a Group 1 Delimiter Tag ");
                }

                this.firstTimeThru = false;
            }

            return buildAttributeGroup();
        }

        /// <summary>
        /// The group tag comes from the delimiter currently held. The loop reads until the next
        /// delimiter, which is left as CurrentAttribute for the next call and is not added to this
        /// group.
        /// </summary>
        private iAttributeGroup buildAttributeGroup()
        {
            iAttributeGroup attrGroup = new AttributeGroup(this.CurrentAttribute.Tag);
            iAttributeGroup ag = attrGroup;
            // agStack holds the groups that enclose the current collection. attributeStack holds
            // the enclosing collection attributes, so currentColAttr can be restored when an inner
            // collection ends.
            Stack agStack = new Stack();
            Stack attributeStack = new Stack();

            AttrFromStream currentAttr = null;
            AttrFromStream previousAttr = null;
            iAttribute currentColAttr = null;

            // Set after an end-collection tag and cleared after the next entry that has a value.
            // While it is set, a nameless begin-collection entry counts as another value of
            // currentColAttr.
            bool startColGroup = false;
            string attrName;

            iAttributeValue attrValue;
            bool valueTypeFound;
            iValueElement valueElement;
            iAttribute attribute = null;

            do
            {
                previousAttr = currentAttr;

                try
                {
                    currentAttr = this.nextAttribute();
                }
                catch (IppStackException e)
                {
                    // Invalid Attribute Stream, Throw Exception
                    throw e;
                }

                // First Check if it's a Delimiter Tag
                if (DelimiterTag.validDelimiterTag(currentAttr.Tag))
                {
                    // is a delimiter Tag, i.e. not a selectable Attribute 
                    if (currentAttr.Tag == DelimiterTag.END_OF_ATTRIBUTES_TAG || (currentAttr.Tag == DelimiterTag.RESERVED && currentAttr.IsEndOfStream))
                    {
                        // Only these two cases end the whole stream. Other delimiters, such as a
                        // printer or job group tag, end this group but leave more groups to read.
                        this.endOfAttributeStream = true;
                    }

                    return attrGroup;
                }

                attrName = currentAttr.Name; // Grab Operation Attribute Name

                valueTypeFound = false;

                // Build the Attribute

                // Create the Attribute Value Container
                attrValue = new AttributeValue();

                // Set up the attribute value(s)
                valueElement = null;

                // If reading the first value element fails, the error is logged and valueTypeFound
                // stays false, so no attribute is built for this entry. Failures in the loop below
                // are not caught.
                try
                {
                    valueElement = currentAttr.getNextValueElement();
                }
                catch (Exception e)
                {
                    Logging.LogErr(e.ToString());
                }

                if (valueElement != null)
                {
                    // single value found
                    attrValue.addValueElement(valueElement);
                    valueTypeFound = true;
                }

                // The remaining values are appended after the first one, and null elements are
                // dropped.
                while (currentAttr.hasNext())
                {
                    // save all values
                    valueElement = currentAttr.getNextValueElement();
                    if (valueElement != null)
                    {
                        attrValue.addValueElement(valueElement);
                    }
                }

                // Now Create the Attribute Object
                if (valueTypeFound)
                {
                    // For example, after an end-collection tag, a nameless begin-collection entry
                    // adds its first value to currentColAttr instead of creating a new attribute.
                    if (startColGroup && (currentAttr.Tag == BEGIN_COLLECTION_TAG) && (attrName == null))
                    {
                        // this is a member attribute of the current Collection
                        iValueElement one_val = attrValue.getValueElement(0);

                        if (currentColAttr != null)
                        {
                            currentColAttr.AttributeValue.addValueElement(one_val);
                        }
                    }
                    else
                    {
                        // While inside a collection, ag is the collection's inner group, so this
                        // attribute becomes a member of that collection.
                        attribute = new IppAttribute(attrName, attrValue);
                        ag.addAttribute(attribute);

                        // At top level agStack is empty, so the collection bookkeeping from any
                        // earlier collection is reset.
                        if (agStack.Count == 0)  // The current Group is not a collection.
                        {
                            // Clear the Stack - this case is dangerous.. data formatting error
                            attributeStack.Clear();
                            currentColAttr = null;
                        }

                        // Attributes that can be Collections should set up the attributeStack
                        AttributeType type = attribute.getType();

                        // A collection-typed attribute becomes currentColAttr. The previous one is
                        // pushed so it can be restored when this collection closes.
                        if (type.equals(AttributeType.COLLECTION) || type.equals(AttributeType.ONE_SET_OF_COLLECTION))
                        {
                            if (currentColAttr != null)
                            {
                                attributeStack.Push(currentColAttr);
                            }

                            currentColAttr = attribute;
                        }
                    }

                    startColGroup = false;
                }

                // On end-collection, the reader returns to the enclosing group and restores the
                // enclosing collection attribute if one was saved.
                if (currentAttr.Tag == END_COLLECTION_TAG)
                {
                    startColGroup = true;

                    if (agStack.Count != 0)
                    {
                        ag = (iAttributeGroup)agStack.Pop();

                        if (attributeStack.Count != 0)
                        {
                            // DO NOT bring back any of these attributes, they break the COLOR PROFILE TEST
                            iAttribute col = (iAttribute)attributeStack.Pop();

                            // Popped entries with either name are dropped rather than restored, so
                            // currentColAttr keeps its current value.
                            if ((!col.Name.Equals("colorant-set-col-default", StringComparison.OrdinalIgnoreCase)) &&
                               (!col.Name.Equals("colorant-set-col-supported", StringComparison.OrdinalIgnoreCase)))
                            {
                                currentColAttr = col;
                                Console.WriteLine("   POP Prev. Col  - " + currentColAttr.Name);
                            }
                        }
                    }
                }

                // This also runs for nameless member entries, so ag moves into each new collection
                // value's own group. The first value element is cast to iCollectionValue; any
                // other type throws InvalidCastException.
                if (currentAttr.Tag == BEGIN_COLLECTION_TAG)
                {
                    agStack.Push(ag);

                    // have to look for the '55' to signal the end of the collection

                    // We know the next object on the stream is the Collection Attribute

                    iCollectionValue collValue = (iCollectionValue)attrValue.getValueElement(0);
                    ag = collValue.AttributeGroup;
                }
            }
            while (true);
        }
    }
}
