using System;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData;
using Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// Turns attribute objects into calls on the request writer, reusing one shared value encoder
    /// for every value, so each encode must be followed by its set call before the next encode.
    /// </summary>
    internal class RequestWriter
    {
        internal IppOpsStack.IppOpsStackAuxiliary.EncodeAttributeValue val;
        internal IppOpsStack.IppOpsStack.IppRequestWriter req;
        private const int FIRST_ELEMENT = 0;
        private const int SECOND_ELEMENT = 1;

        /// <summary>
        /// To set the commonly used ref field in the setAttribute methods.
        /// </summary>
        /// <param name="ippRequestWriter">IppRequestWriter Object</param>
        internal RequestWriter(IppOpsStack.IppOpsStack.IppRequestWriter ippRequestWriter)
        {
            val = new IppOpsStack.IppOpsStackAuxiliary.EncodeAttributeValue();
            req = ippRequestWriter;
        }

        /// <summary>
        ///  Writes an Attribute and its value tot the ippRequest Object
        ///  by first encoding the the Attribute Value and then 
        ///  "set" it with the Attribute name in the ippRequest Object.
        /// </summary>
        /// <param name="attribute"></param>
        internal void writeAttribute(iAttribute attribute)
        {
            // The type is derived from the value count and the first element's syntax, so an
            // attribute with several values of one syntax reports ONE_SET_OF_SINGLE.
            AttributeType typeCode = attribute.getType();

            // taking out the Collection case we will treat the other attribute types alike
            if (typeCode.equals(AttributeType.COLLECTION) || typeCode.equals(AttributeType.ONE_SET_OF_COLLECTION))
            {
                // Collections need begin, member and end markers around their values, so they take
                // a separate path and never reach the flat encoding below.
                writeCollection(attribute, attribute.Name);
                return;
            }

            // An EMPTY attribute still reaches getValueElement(0) below, which fails inside the
            // try and is reported as E204.
            iAttributeValue attrValue = attribute.AttributeValue;
            int size = attrValue.size();
            bool multiValued = false;


            // Only multi-valued types write the extra values; SINGLE writes element 0 alone.
            if (typeCode.equals(AttributeType.ONE_SET_OF_SINGLE) || typeCode.equals(AttributeType.ONE_SET_OF_MIXED))
            {
                multiValued = true;
            }


            try
            {
                iValueElement ve = attrValue.getValueElement(FIRST_ELEMENT);

                // The first value carries the attribute name; later values are written with an
                // empty name, which marks them as additional values of the same attribute.
                req.setAttributeID(attribute.Name, ve.Syntax.Tag);
                encode(ve);
                // Text with a language uses its own writer call, matching the separate encode
                // branch for iWithLangValue.
                if (ve is iWithLangValue)
                {
                    req.setTextAttributeValues(val);
                }
                else
                {
                    req.setAttributeValue(val);
                }

                // if the attribute has a list of values then the above call would
                // have set the name and the first value. Now add the rest of the values

                if (multiValued)
                {
                    // start the iteration with 1 since the 0th element has already been set.
                    for (int i = SECOND_ELEMENT; i < size; i++)
                    {
                        ve = attrValue.getValueElement(i);
                        // An empty name here continues the previous attribute rather than starting
                        // a new one.
                        req.setAttributeID("", ve.Syntax.Tag);
                        encode(ve);
                        if (ve is iWithLangValue)
                        {
                            req.setTextAttributeValues(val);
                        }
                        else
                        {
                            req.setAttributeValue(val);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Every failure, including index or cast errors, is wrapped as E204 so callers
                // only need to catch IppStackException.
                throw new IppStackException("E204 - Error when writing to the IppStack byte array ", e);
            }

        }// end writeAttribute

        /// <summary>
        /// This method assumes that the this request still does not have this collection att name in it
        /// and is not the "last one" - however the RequestWriter object takes care of "ignoring" the api
        /// call if the request is supposed to be "complete". 
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="collectionName"></param>
        internal void writeCollection(iAttribute attribute, string collectionName)
        {
            // Each value element must be a collection; a non-collection element fails the cast
            // below with an InvalidCastException outside the try, so it is not wrapped as E204.
            iCollectionValueAbstract collAttrValElem = null;
            iAttributeValue attrValue = attribute.AttributeValue;
            int size = attrValue.size();

            for (int k = 0; k < size; k++)
            {
                //The first time we want to add the attribute name
                if (k > 0)
                {
                    // Only the first collection value carries the attribute name; later values
                    // continue the same attribute, the same rule as in writeAttribute.
                    collectionName = "";
                }
                collAttrValElem = (iCollectionValueAbstract)attrValue.getValueElement(k);

                try
                {
                    //begin with the Collection attribute name and Begin Collection tag

                    req.setAttributeID(collectionName, collAttrValElem.Syntax.Tag);
                    // start the value with the present Collection's name
                    val.writeOctetString("");
                    // The begin-collection value is written empty, since the name already went
                    // with the attribute ID.
                    req.setAttributeValue(val);

                    iSimpleIterator iter = collAttrValElem.iterator();
                    while (iter.hasNext())
                    {
                        iAttribute colAttr = (iAttribute)iter.next();
                        // write the mem attr name and value along with delimiter and the attribute name
                        req.setAttributeID("", IppSyntax.MEMBER_ATTR_NAME.Tag);
                        //start the value with the member attribute name to be defined next
                        val.writeOctetString(colAttr.Name);
                        req.setAttributeValue(val);

                        //now get the actual member attribute values

                        AttributeType typeCode = colAttr.getType();
                        if (typeCode.equals(AttributeType.COLLECTION) || typeCode.equals(AttributeType.ONE_SET_OF_COLLECTION))
                        {
                            // Nested collections recurse with an empty name because the member
                            // name was already written as the preceding member-name value.
                            writeCollection(colAttr, "");
                        }
                        else
                        { // taking out the Collection case we will treat the other attribute types alike
                            iValueElement attrValElem;
                            iAttributeValue attrVal = colAttr.AttributeValue;

                            iSimpleIterator iter1 = attrVal.iterator();
                            // All values of a member are written, each with an empty name,
                            // whatever its AttributeType.
                            while (iter1.hasNext())
                            {
                                attrValElem = (iValueElement)iter1.next();

                                req.setAttributeID("", attrValElem.Syntax.Tag);
                                encode(attrValElem);
                                if (attrValElem is iWithLangValue)
                                {
                                    req.setTextAttributeValues(val);
                                }
                                else
                                {
                                    req.setAttributeValue(val);
                                }
                            }
                        }
                    }//end of while parsing through the member attrs

                    //complete the collection
                    req.setAttributeID("", IppSyntax.END_COLLECTION.Tag);
                    val.writeOctetString("");
                    req.setAttributeValue(val);
                }//end try
                catch (Exception e)
                {
                    throw new IppStackException("E204 - Error when writing to the IppStack byte array ", e);
                }
            } // end of the loop parsing through the single or mix valued 1setOfCollection values.
        }//end of writeCollection

        /// <summary>
        /// Encodes the value element as per the value syntax
        /// </summary>
        /// <param name="valueElement"></param>
        internal void encode(iValueElement valueElement)
        {
            // The order of checks decides which encoding wins when an element implements more than
            // one interface; a type matching none writes nothing, leaving the previous contents of
            // the shared encoder.
            if (valueElement is iStringValue)
            {
                val.writeOctetString(((iStringValue)valueElement).Value);
                return;
            }

            if (valueElement is iWithLangValue)
            {
                val.writeTextWithLanguage(((iWithLangValue)valueElement).Value, ((iWithLangValue)valueElement).NaturalLanguage);
                return;
            }
            if (valueElement is iWithoutLangValue)
            {
                val.writeTextWithoutLanguage(((iWithoutLangValue)valueElement).Value);
                return;
            }

            if (valueElement is iIntegerValue)
            {
                val.writeInteger(((iIntegerValue)valueElement).Value);
                return;
            }
            if (valueElement is iRangeOfIntValue)
            {
                val.writeRangeOfInteger(((iRangeOfIntValue)valueElement).MinValue, ((iRangeOfIntValue)valueElement).MaxValue);
                return;
            }
            if (valueElement is iBooleanValue)
            {
                val.writeBoolean(((iBooleanValue)valueElement).Value);
                return;
            }
            if (valueElement is iResolutionValue)
            {
                val.writeResolution(((iResolutionValue)valueElement).CrossFeedDirValue,
                    ((iResolutionValue)valueElement).FeedDirValue,
                    ((iResolutionValue)valueElement).UnitsValue);
                return;
            }
            if (valueElement is iDateTimeValue)
            {
                // Eleven bytes: two for the year, then month, day, hour, minute, second,
                // deciseconds, sign, hour offset and minute offset.
                byte[] bytes = new Byte[11];
                byte positive = (byte)'+';
                byte negative = (byte)'-';

                iDateTimeValue dateTime = (iDateTimeValue)valueElement;
                // The year is split big-endian, for example 2024 = 0x07E8 gives bytes 0x07 and
                // 0xE8.
                short year = Convert.ToInt16(dateTime.Year.ToString());
                short highOrderBits = Convert.ToInt16((year & 0xFF00).ToString());
                short msb = Convert.ToInt16((highOrderBits >> 8).ToString());
                short lsb = Convert.ToInt16((year & 0x00FF).ToString());
                // Convert.ToByte throws OverflowException for values above 255, so every field
                // besides the year must fit in one byte.
                bytes[0] = Convert.ToByte(msb.ToString());
                bytes[1] = Convert.ToByte(lsb.ToString());

                bytes[2] = Convert.ToByte(dateTime.Month.ToString());
                bytes[3] = Convert.ToByte(dateTime.Date.ToString());
                bytes[4] = Convert.ToByte(dateTime.Hour.ToString());
                bytes[5] = Convert.ToByte(dateTime.Minute.ToString());
                bytes[6] = Convert.ToByte(dateTime.Second.ToString());
                bytes[7] = Convert.ToByte(dateTime.DecaSecond.ToString());
                String sign = dateTime.Sign;
                // Any sign other than "+" is written as '-'.
                if (sign == "+")
                    bytes[8] = positive;
                else
                    bytes[8] = negative;

                bytes[9] = Convert.ToByte(dateTime.HourOffset.ToString());
                bytes[10] = Convert.ToByte(dateTime.MinuteOffset.ToString());
                val.writeDateTime(bytes);
                return;
            }
            if (valueElement is iOutOfBandValue)
            {
                // Out-of-band values carry an empty value; only the syntax tag distinguishes them.
                val.writeOctetString("");
                return;
            }
        }

        /// <summary>
        ///  write the delimiter tag - the group contents need to be added later
        ///  the min requirement is the writing of the delimiter tag which is needed by
        /// the ippRequest Object.
        /// This method MUST be invoked after constructing a new Request Object
        /// </summary>
        /// <param name="groupDelimiterTag"></param>
        internal void writeDelimiterTag(byte groupDelimiterTag)
        {
            try
            {
                // Starts a new attribute group; attributes written afterwards belong to this group
                // until the next delimiter.
                req.setGroup(groupDelimiterTag);
            }
            catch (Exception e)
            {
                throw new IppStackException("E204 - Error when writing to the IppStack byte array ", e);
            }
        }
    }// end RequestWriter
}

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// Builds an OperationResponse from the HTTP session's reply and optionally reports the raw
    /// bytes through IppPacketReceived.
    /// </summary>
    internal class ResponseReader
    {
        /// <summary>
        /// Status codes below 0x200 are the success range, in which the reply carries attribute
        /// groups worth parsing.
        /// </summary>
        const int SUCCESSFULL_LIMIT = 512;
        internal EventHandler<IppPacketEventArgs> IppPacketReceived;

        /// <summary>
        /// Creates OperationResponse object from the response sent by the primary server
        /// </summary>
        internal iOperationResponse makeOperationResponse(IppOpsStack.IppOpsStack.HttpCommunication httpCommnSession)
        {
            IppOpsStack.IppOpsStack.IppResponseReader ippResponse;
            try
            {
                ippResponse = httpCommnSession.getResponse();
            }
            catch (Exception e)
            {
                throw new IppStackException("E206 - Unable to get the Operation Response from the IppStack ", e);
            }

            OperationResponse opResponse = new OperationResponse();

            // The event is raised only when there are bytes and a subscriber; a null response
            // still fails on the next line with NullReferenceException.
            if (ippResponse != null && ippResponse.IppResponse != null && IppPacketReceived != null)
            {
                IppPacketReceived(this, new IppPacketEventArgs()
                {
                    PacketBytes = ippResponse.IppResponse,
                    Message = "Packet Received"
                });
            }

            byte versionIntegerPort = ippResponse.IppMajorVersion;
            byte versionFractionPart = ippResponse.IppMinorVersion;
            // For example, major 1 and minor 1 give "1.1".
            string version = versionIntegerPort.ToString() + "." + versionFractionPart.ToString();
            opResponse.IppVersionNumber = version;
            opResponse.RequestID = ippResponse.IppRequestID;
            int statusCode = ippResponse.IppStatusCode;
            opResponse.IppStatusCode = statusCode;

            // get/parse the data stream only if the data format is expected
            if (statusCode < SUCCESSFULL_LIMIT)
            {
                try
                {
                    processTheDataStream(opResponse, ippResponse);
                }
                catch (IppStackException ie)
                {
                    // Rethrowing with "throw ie" resets the stack trace of the original exception.
                    throw ie;
                }
            }
            return opResponse;

        }// MakeOperationResponse

        /// <summary>
        /// Process the Response Object to build up the sets
        /// </summary>
        /// <param name="operationResponse"></param>
        /// <param name="ippResponse"></param>
        private void processTheDataStream(OperationResponse operationResponse, IppOpsStack.IppOpsStack.IppResponseReader ippResponse)
        {
            //		 get the response stream - containing raw bytes
            byte[] iResponseBytes = ippResponse.IppResponse;

            DataStream dStream = new DataStream(ippResponse);
            iAttributeGroup attrGroup = null;
            AttrGroupSet jobGrpSet = null;
            try
            {
                // Operation, unsupported and printer groups keep only the last occurrence; other
                // group tags are dropped.
                while (dStream.hasNextAttributeGroup())
                {
                    attrGroup = dStream.nextAttributeGroup();
                    if (attrGroup != null)
                    {
                        switch (attrGroup.GroupTag)
                        {
                            case DelimiterTag.OPERATION_ATTRIBUTES_TAG:
                                operationResponse.OperationAttributeGroup = attrGroup;
                                break;
                            case DelimiterTag.UNSUPPORTED_ATTRIBUTES_TAG:
                                operationResponse.UnsupportedAttributeGroup = attrGroup;
                                break;
                            case DelimiterTag.PRINTER_ATTRIBUTES_TAG: operationResponse.PrinterAttributeGroup = attrGroup;
                                break;
                            case DelimiterTag.JOB_ATTRIBUTES_TAG:
                                // Job groups may repeat, so they collect in one set, created
                                // lazily so JobGroup stays null when no job group arrives.
                                if (jobGrpSet == null)
                                {
                                    jobGrpSet = new AttrGroupSet(); operationResponse.JobGroup = jobGrpSet;
                                }
                                jobGrpSet.addAttrGroup(attrGroup);
                                break;
                        }
                    }
                }//end of while loop
            }//end of try block

            catch (IppStackException ie)
            {
                throw ie;
            }
        }//processTheResponse method
    }
}
