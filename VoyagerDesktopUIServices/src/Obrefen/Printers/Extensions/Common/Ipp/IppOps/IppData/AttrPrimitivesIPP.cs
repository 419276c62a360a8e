namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData {
    using System;
    using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;


    /**
     * Defines the standard interface for the APV.  The APV is a package
     * in the IPP extension.  Methods on the APV are used to read and write
     * attribute's values.  The IppMessageContext is used to group attributes
     * into the OutPut, ReturnStatus and other groups.
     * <p>
     * OutPut, ReturnStatus, and other groups of an IPP operation can obtain APVs.
     * An IPP Attribute Group contains a list of IppAttributes.  An IppAttribute
     * has a name and a value.  An IppAttribute value can be a SetOf type,
     * representing a list of IppAttributeValues.  The value of an
     * IppAttributeValue is an Object.  An IppAttribute whose value is an
     * instance of an IppAttributeGroup or a SetOf of IppAttributeGroup
     * is referred to as a collection.<p>
     * AttributeValuePair provides protocol-independent default implementations
     * for methods that read and write protocol-independent information about {@link AttributeGroup}. A
     * protocol-specific AttributeValuePair implementation should provide
     * implementations for protocol-specific operations. <p>
     * An APV is a container of AttributeGroups.  When the APV is based
     * upon an IppMessageContext there are protocol specific AttributeGroups
     * like OutPut, ReturnStatus, or other groups.  When the APV is not based
     * upon the IppMessageContext a generic AttributeGroup will be created.
     * With a generic AttributeGroup the client is responsible for adding
     * Attributes to the APV.  The addding of Attributes to a generic Attribute
     * group is protocol dependent.  In IPP a out of band attribute, for
     * example can not simply be added to an Attribute Group, code has to be
     * written to add a new IppAttribute with an IppAttributeValue that is
     * an out of band IppValueElement.
     *
     *
     * @see      AttributeGroup
     * @see      ValueElement
     * @see      IppMessageContext
     * @see      AttrPrimitivesIPP
     */
    public class AttrPrimitivesIPP : iAttrPrimitives, iAttrPrimitivesIPP {
        private iValueElementFactory veFactory = new ValueElementFactory();
        private iAttributeGroup attributeGroup;
        private iCollectionValue collectionValue;


        /// <summary>
        /// A wrapper built this way has no collection value, so CollectionValueAP stays null.
        /// </summary>
        public AttrPrimitivesIPP(iAttributeGroup attributeGroup) {
            this.attributeGroup = attributeGroup;
        }

        /// <summary>
        /// The collection value is kept so that copy() and the collection setters of another
        /// wrapper can reach it; the group is taken from it at construction, so a later group swap
        /// on the collection is not seen here.
        /// </summary>
        public AttrPrimitivesIPP(iCollectionValue collectionValue) {
            this.collectionValue = collectionValue;
            this.attributeGroup = collectionValue.AttributeGroup;
        }

        public bool getBooleanValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.BOOLEAN,
                                              attributeName,
                                              elementIndex);
            return ((iBooleanValue)ve).Value;
        } /* getBooleanValue() */


        public void setBooleanValue(string attributeName, int elementIndex,
                                    bool boolValue) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.BOOLEAN,
                                              attributeName,
                                              elementIndex);
            ((iBooleanValue)ve).Value = boolValue;
        } /* setBooleanValue() */


        public int addBooleanValue(string attributeName, bool boolValue) {
            return addValueElement(veFactory.makeBooleanValue(boolValue), attributeName);
        } /* addBooleanValue() */


        public int getEnumValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.ENUM,
                                              attributeName,
                                              elementIndex);
            return ((iIntegerValue)ve).Value;
        } /* getEnumValue() */


        public void setEnumValue(string attributeName, int elementIndex,
                                    int value) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.ENUM,
                                              attributeName,
                                              elementIndex);
            ((iIntegerValue) ve).Value = value;

        } /* setEnumValue() */


        public int addEnumValue(string attributeName, int value) {
            return addValueElement(veFactory.makeEnumValue(value), attributeName);
        } /* addEnumValue() */


        public int getIntegerValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.INTEGER,
                                              attributeName,
                                              elementIndex);
            return ((iIntegerValue)ve).Value;
        } /* getIntegerValue() */


        public void setIntegerValue(string attributeName, int elementIndex,
                                    int value) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.INTEGER,
                                              attributeName,
                                              elementIndex);
            ((iIntegerValue)ve).Value = value;
        } /* setIntegerValue() */


        public int addIntegerValue(string attributeName, int value) {
            return addValueElement(veFactory.makeIntegerValue(value), attributeName);
        } /* addIntegerValue() */

        
        public int getRangeOfIntegerLowValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.RANGE_OF_INTEGER,
                                              attributeName,
                                              elementIndex);
            return ((iRangeOfIntValue)ve).MinValue;
        } /* getRangeOfIntegerLowValue() */


        public int getRangeOfIntegerHighValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.RANGE_OF_INTEGER,
                                              attributeName,
                                              elementIndex);
            return ((iRangeOfIntValue)ve).MaxValue;
        } /* getRangeOfIntegerHighValue() */


        public void setRangeOfIntegerLowValue(string attributeName, int elementIndex,
                                             int lowValue) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.RANGE_OF_INTEGER,
                                              attributeName,
                                              elementIndex);
            ((iRangeOfIntValue)ve).MinValue = lowValue;
        } /* setRangeOfIntegerLowValue() */


        public void setRangeOfIntegerHighValue(string attributeName, int elementIndex,
                                              int highValue) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.RANGE_OF_INTEGER,
                                              attributeName,
                                              elementIndex);
            ((iRangeOfIntValue)ve).MaxValue = highValue;
        } /* setRangeOfIntegerHighValue() */


        /// <summary>
        /// Both bounds are written in order, low then high, with no check that low is not above
        /// high.
        /// </summary>
        public void setRangeOfInteger(string attributeName, int elementIndex,
                                            int lowValue, int highValue) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.RANGE_OF_INTEGER,
                                              attributeName,
                                              elementIndex);
            ((iRangeOfIntValue)ve).MinValue = lowValue;
            ((iRangeOfIntValue)ve).MaxValue = highValue;
        } /* setRangeOfInteger() */


        public int addRangeOfInteger(string attributeName, int lowValue, int highValue) {
            return addValueElement(veFactory.makeRangeOfIntValue(lowValue, highValue), attributeName);
        } /* addRangeOfInteger() */
        
        
        public int getFeedDirResolutionValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.RESOLUTION, attributeName, elementIndex);
            return ((iResolutionValue)ve).FeedDirValue;
        } /* getFeedDirResolutionValue() */


        public int getCrossFeedDirResolutionValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.RESOLUTION, attributeName, elementIndex);
            return ((iResolutionValue)ve).CrossFeedDirValue;
        } /* getCrossFeedDirResolutionValue() */


        public byte getUnitsOfResolutionValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.RESOLUTION, attributeName, elementIndex);
            return ((iResolutionValue)ve).UnitsValue;
        } /* getUnitsOfResolutionValue() */


        public void setFeedDirResolutionValue(string attributeName, int elementIndex, int feedDirValue) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.RESOLUTION, attributeName, elementIndex);
            ((iResolutionValue)ve).FeedDirValue = feedDirValue;
        } /* setFeedDirResolutionValue() */


        public void setCrossFeedDirResolutionValue(string attributeName, int elementIndex, int crossFeedDirValue) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.RESOLUTION, attributeName, elementIndex);
            ((iResolutionValue)ve).CrossFeedDirValue = crossFeedDirValue;
        } /* setCrossFeedDirResolutionValue() */


        public void setUnitsOfResolutionValue(string attributeName, int elementIndex, byte unitsValue) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.RESOLUTION, attributeName, elementIndex);
            ((iResolutionValue)ve).UnitsValue = unitsValue;
        } /* setUnitsOfResolutionValue() */


        /// <summary>
        /// All three parts are written on the existing element in place, so its position in the set
        /// is kept.
        /// </summary>
        public void setResolutionValue(string attributeName, int elementIndex,
                                    int feedDirValue, int crossFeedDirValue, byte unitsValue) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.RESOLUTION, attributeName, elementIndex);
            iResolutionValue rve = ((iResolutionValue)ve);
            rve.FeedDirValue = feedDirValue;
            rve.CrossFeedDirValue = crossFeedDirValue;
            rve.UnitsValue = unitsValue;
        } /* setResolutionValue() */


        public int addResolutionValue(string attributeName, int feedDirValue,
                                 int crossFeedDirValue, byte unitsValue) {
            // The factory receives the cross-feed value first and the feed value second, the
            // reverse of this method's own parameter order, so keep that argument order matched to
            // the factory signature when editing.
            return addValueElement(veFactory.makeResolutionValue(crossFeedDirValue,
                                                                feedDirValue,
                                                                unitsValue), attributeName);
        } /* addResolutionValue() */


        public string getKeywordValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.KEYWORD,
                                              attributeName,
                                              elementIndex);
            return ((iStringValue)ve).Value;
        } /* getKeywordValue() */


        public void setKeywordValue(string attributeName, int elementIndex,
                                    string value) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.KEYWORD,
                                              attributeName,
                                              elementIndex);
            ((iStringValue)ve).Value = value;
        } /* setKeywordValue() */


        public int addKeywordValue(string attributeName, string value) {
            return addValueElement(veFactory.makeKeywordValue(value), attributeName);
        } /* addKeywordValue() */


        public string getCharSetValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.CHARSET,
                                              attributeName,
                                              elementIndex);
            return ((iStringValue)ve).Value;
        } /* getCharSetValue() */


        public void setCharSetValue(string attributeName, int elementIndex,
                                             string value) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.CHARSET,
                                              attributeName,
                                              elementIndex);
            ((iStringValue)ve).Value = value;
        } /* setCharSetValue() */


        public int addCharSetValue(string attributeName, string value) {
            return addValueElement(veFactory.makeCharsetValue(value), attributeName);
        } /* addCharSetValue() */


        public string getNaturalLangValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(attributeName, elementIndex);
            IppSyntax ippSyntax = ve.Syntax;
            // A plain natural-language element stores the language as its string value; text and
            // name elements carrying a language expose it through iWithLangValue instead.
            if(ippSyntax.Equals(IppSyntax.NATURAL_LANGUAGE)) {
                return ((iStringValue)ve).Value;
            } else {
                if(ve is iWithLangValue) {
                    return ((iWithLangValue)ve).NaturalLanguage;
                } else {
                    throw new AttrPrimitivesException(attributeName + 
                                        " element = " + elementIndex + 
                                        " does not contain a NaturalLanguage value", 
                                        1);
                }
            }
        } /* getNaturalLangValue() */


        public void setNaturalLangValue(string attributeName, int elementIndex, 
                                       string value) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(attributeName, elementIndex);
            IppSyntax ippSyntax = ve.Syntax;
            // Same dispatch as the getter: a plain natural-language element is overwritten in
            // full, otherwise only the language part of a with-language element changes.
            if(ippSyntax.Equals(IppSyntax.NATURAL_LANGUAGE)) {
                ((iStringValue)ve).Value = value;
            } else {
                if(ve is iWithLangValue) {
                    ((iWithLangValue)ve).NaturalLanguage = value;
                } else {
                    throw new AttrPrimitivesException(attributeName + 
                                        " element = " + elementIndex + 
                                        " does not contain a NaturalLanguage value", 
                                        1);
                }
            }
        } /* setNaturalLangValue() */


        public int addNaturalLangValue(string attributeName, 
                                       string value) {
            return addValueElement(veFactory.makeNaturalLangValue(value), attributeName);
        } /* addNaturalLangValue() */


        public string getTextValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(attributeName, elementIndex);
            if(ve.Syntax.Equals(IppSyntax.TEXT_WITH_LANGUAGE) ||
               ve.Syntax.Equals(IppSyntax.TEXT_WITHOUT_LANGUAGE)) {
                return ((iStringValue)ve).Value;
            } else {
                throw new AttrPrimitivesException(attributeName + 
                                        " element = " + elementIndex + 
                                        "  is not a TEXT value", 
                                        1);
            }
        } /* getTextValue() */


        public void setTextValue(string attributeName, int elementIndex, string value) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(attributeName, elementIndex);
            if(ve.Syntax.Equals(IppSyntax.TEXT_WITH_LANGUAGE) ||
               ve.Syntax.Equals(IppSyntax.TEXT_WITHOUT_LANGUAGE)) {
                ((iStringValue)ve).Value = value;
            } else {
                throw new AttrPrimitivesException(attributeName + 
                                        " element = " + elementIndex + 
                                        "  is not a TEXT value", 
                                        1);
            }
        } /* setTextValue() */

        
        /// <summary>
        /// The naturalLanguage argument is not applied here; only the text part of the element
        /// changes.
        /// </summary>
        public void setTextWithLangValue(string attributeName, int elementIndex, 
                                         string value, string naturalLanguage) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.TEXT_WITH_LANGUAGE,
                                              attributeName,
                                              elementIndex);
            ((iStringValue)ve).Value = value;
        } /* setTextWithLangValue() */


        public int addTextWithLangValue(string attributeName, 
                                        string value, string naturalLanguage) {

            return addValueElement(veFactory.makeTextWithLangValue(value, naturalLanguage), attributeName);
        } /* addTextWithLangValue() */


        public void setTextWithoutLangValue(string attributeName, int elementIndex,
                                             string value) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.TEXT_WITHOUT_LANGUAGE,
                                              attributeName,
                                              elementIndex);
            ((iStringValue)ve).Value = value;
        } /* setTextWithoutLangValue() */


        public int addTextWithoutLangValue(string attributeName, 
                                        string value) {
            return addValueElement(veFactory.makeTextWithoutLangValue(value),
                                            attributeName);
        } /* addTextWithoutLangValue() */


        public string getNameValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(attributeName, elementIndex);
            IppSyntax ippSyntax = ve.Syntax;
            if(ippSyntax.Equals(IppSyntax.NAME_WITH_LANGUAGE) ||
               ippSyntax.Equals(IppSyntax.NAME_WITHOUT_LANGUAGE)) {
                return ve.getStringValue();
            } else {
                throw new AttrPrimitivesException(attributeName + 
                                        " element = " + elementIndex + 
                                        "  is not a NAME value", 
                                        1);
            }
        } /* getNameValue() */


        public void setNameValue(string attributeName, int elementIndex,
                                 string value) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(attributeName, elementIndex);
            if(ve.Syntax.Equals(IppSyntax.NAME_WITH_LANGUAGE) ||
               ve.Syntax.Equals(IppSyntax.NAME_WITHOUT_LANGUAGE)) {
                ((iStringValue)ve).Value = value;
            } else {
                throw new AttrPrimitivesException(attributeName + 
                                        " element = " + elementIndex + 
                                        "  is not a NAME value", 
                                        1);
            }
        } /* setNameValue() */


        public void setNameWithoutLangValue(string attributeName, int elementIndex,
                                            string value) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.NAME_WITHOUT_LANGUAGE,
                                              attributeName,
                                              elementIndex);
            ((iStringValue)ve).Value = value;
        } /* setNameWithoutLangValue() */


        public int addNameWithoutLangValue(string attributeName, 
                                           string value) {
            return addValueElement(veFactory.makeNameWithoutLangValue(value),
                                            attributeName);
        } /* addNameWithoutLangValue() */


        /// <summary>
        /// The naturalLanguage argument is not applied here; only the name part of the element
        /// changes.
        /// </summary>
        public void setNameWithLangValue(string attributeName, int elementIndex,
                                          string value, string naturalLanguage) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.NAME_WITH_LANGUAGE,
                                              attributeName,
                                              elementIndex);
            ((iStringValue)ve).Value = value;
        } /* setNameWithLangValue() */


        public int addNameWithLangValue(string attributeName, 
                                    string value, string naturalLanguage) {
            return addValueElement(veFactory.makeNameWithLangValue(value, naturalLanguage), 
                                           attributeName);
        } /* addNameWithLangValue() */


        public string getMimeMediaTypeValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.MIME_MEDIA_TYPE,
                                              attributeName,
                                              elementIndex);
            return ((iStringValue)ve).Value;
        } /* getMimeMediaTypeValue() */


        public void setMimeMediaTypeValue(string attributeName, 
                                                     int elementIndex,
                                             string value) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.MIME_MEDIA_TYPE,
                                              attributeName,
                                              elementIndex);
            ((iStringValue)ve).Value = value;
        } /* setMimeMediaTypeValue() */


        public int addMimeMediaTypeValue(string attributeName, 
                                        string value) {
            return addValueElement(veFactory.makeMimeMediaTypeValue(value),
                                           attributeName);
        } /* addMimeMediaTypeValue() */


        public string getURIValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.URI,
                                              attributeName,
                                              elementIndex);
            return ((iStringValue)ve).Value;
        } /* getURIValue() */


        public void setURIValue(string attributeName, int elementIndex,
                                    string value) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.URI,
                                              attributeName,
                                              elementIndex);
            ((iStringValue)ve).Value = value;
        } /* setURIValue() */


        public int addURIValue(string attributeName, 
                                string value) {
            return addValueElement(veFactory.makeURIValue(value), attributeName);
        } /* addURIValue() */


        public string getURISchemeValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.URI_SCHEME,
                                              attributeName,
                                              elementIndex);
            return ((iStringValue)ve).Value;
        } /* getURISchemeValue() */


        public void setURISchemeValue(string attributeName, int elementIndex,
                                    string value) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.URI_SCHEME,
                                              attributeName,
                                              elementIndex);
            ((iStringValue)ve).Value = value;
        } /* setURISchemeValue() */


        public int addURISchemeValue(string attributeName, string value) {
            return addValueElement(veFactory.makeUriSchemeValue(value), attributeName);
        } /* addURISchemeValue() */


        public string getStringValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(attributeName, elementIndex);
            // Any string-backed element is accepted regardless of its syntax, unlike the typed
            // getters above, which demand one exact syntax.
            if(ve is iStringValue) {
                return ((iStringValue)ve).Value;
            } else {
                if(ve is iWithoutLangValue) {
                    return ((iWithoutLangValue)ve).Value;
                } else {
                throw new AttrPrimitivesException(attributeName + 
                                    " element = " + elementIndex + 
                                    "  is not a STRING value", 
                                    1);
                }
            }
        } /* getStringValue() */


        public int getDateTimeYearValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.DATE_TIME,
                                              attributeName,
                                              elementIndex);
            return ((iDateTimeValue)ve).Year;
        } /* getDateTimeYearValue() */


        public int getDateTimeMonthValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.DATE_TIME,
                                              attributeName,
                                              elementIndex);
            return ((iDateTimeValue)ve).Month;
        } /* getDateTimeMonthValue() */


        public int getDateTimeDateValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.DATE_TIME,
                                              attributeName,
                                              elementIndex);
            return ((iDateTimeValue)ve).Date;
        } /* getDateTimeDateValue() */


        public int getDateTimeHourValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.DATE_TIME,
                                              attributeName,
                                              elementIndex);
            return ((iDateTimeValue)ve).Hour;
        } /* getDateTimeHourValue() */


        public int getDateTimeMinuteValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.DATE_TIME,
                                              attributeName,
                                              elementIndex);
            return ((iDateTimeValue)ve).Minute;
        } /* getDateTimeMinuteValue() */


        public int getDateTimeSecondValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.DATE_TIME,
                                              attributeName,
                                              elementIndex);
            return ((iDateTimeValue)ve).Second;
        } /* getDateTimeSecondValue() */


        public int getDateTimeDecaSecondValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.DATE_TIME,
                                              attributeName,
                                              elementIndex);
            return ((iDateTimeValue)ve).DecaSecond;
        } /* getDateTimeDecaSecondValue() */


        public string getDateTimeSignValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.DATE_TIME,
                                              attributeName,
                                              elementIndex);
            return ((iDateTimeValue)ve).Sign;
        } /* getDateTimeSignValue() */


        public int getDateTimeHourOffsetValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.DATE_TIME,
                                              attributeName,
                                              elementIndex);
            return ((iDateTimeValue)ve).HourOffset;
        } /* getDateTimeHourOffsetValue() */


        public int getDateTimeMinuteOffsetValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.DATE_TIME,
                                              attributeName,
                                              elementIndex);
            return ((iDateTimeValue)ve).MinuteOffset;
        } /* getDateTimeMinuteOffsetValue() */


        public void setDateTimeValue(string attributeName, int elementIndex, 
                                     int year, int month, int date, 
                                     int hour, int minute, int second, int decaSecond,
                                     string sign, int hourOffset, int minuteOffset) {
            attributeExists(attributeName);
            iValueElement oldVE = getValueElement(IppSyntax.DATE_TIME,
                                              attributeName,
                                              elementIndex);
            // The type and index are checked by the lookup above first, so a bad index or a
            // non-date element reports that error; only a valid element beyond index 0 reaches
            // this NotSupportedException.
            if(elementIndex > 0) {
                throw new System.NotSupportedException("APV setDateTimeValue() method " + 
                                       "does not support 1SetOf DateTime Attribute type, attr name = " + attributeName);
            }
            iDateTimeValue dateTimeValue = 
                new DateTimeValue(year, month, date, hour, minute, second, decaSecond,
                                          sign, hourOffset, minuteOffset);
            // Date-time values are replaced by removing the old element and adding a new one
            // rather than edited in place; the new element is appended, which is why only index 0
            // of a single-valued attribute is allowed.
            iAttribute attr = attributeGroup.getAttribute(attributeName);
            iAttributeValue attrValue = attr.AttributeValue;
            attrValue.removeValueElement(oldVE);
            attrValue.addValueElement((iValueElement)dateTimeValue);
        } /* setDateTimeValue() */


        public string getDateTimeValueString(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.DATE_TIME,
                                              attributeName,
                                              elementIndex);
            return ve.getStringValue();
        } /* getDateTimeValueString() */


        public void setDateTimeValueString(string attributeName, 
                                            string dateTimeValueString, int elementIndex) {
            throw new System.NotSupportedException("AttrPrimitives.setDateTimeValueString() " +
                    "method, attr name = " + attributeName);
        } /* setDateTimeValueString() */


        public iAttrPrimitives getCollectionValue(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(IppSyntax.COLLECTION,
                                              attributeName,
                                              elementIndex);
            // The returned wrapper is built from the collection value, so it can be passed back
            // to setCollectionValue or addCollectionValue.
            return new AttrPrimitivesIPP((iCollectionValue)ve);

        } /* getCollectionValue() */

        
        public void setCollectionValue(string attributeName, int elementIndex,
                                       iAttrPrimitives collectionValue) {
            // A null argument is rejected with code 4 before the attribute and element are
            // checked.
            if(collectionValue == null) {
                throw new AttrPrimitivesException("setCollectionValue() method, " + 
                        "attribute - " + attributeName,
                    4);
            }
            attributeExists(attributeName);
            iValueElement oldVE = getValueElement(IppSyntax.COLLECTION,
                                              attributeName,
                                              elementIndex);
            // The cast requires an AttrPrimitivesIPP built from a collection value; one built from
            // a plain group has no collection value, so cValue would be null and the next line
            // throws.
            iCollectionValue cValue = ((AttrPrimitivesIPP)collectionValue).CollectionValueAP;
            
            // The existing element keeps its identity and position, and only its group reference
            // is pointed at the caller's group, so later edits through either wrapper reach the
            // same group.
            iAttributeGroup group = cValue.AttributeGroup;
            ((iCollectionValue)oldVE).AttributeGroup = group;
        } /* setCollectionValue() */


        public void setCollectionValue(string attributeName, int elementIndex,
                                       iCollectionValue collectionValue) {
            if(collectionValue == null) {
                throw new AttrPrimitivesException("setCollectionValue() method, " + 
                        "attribute - " + attributeName,
                    4);
            }
            attributeExists(attributeName);
            iValueElement oldVE = getValueElement(IppSyntax.COLLECTION,
                                              attributeName,
                                              elementIndex);
            
            iAttributeGroup group = collectionValue.AttributeGroup;
            ((iCollectionValue)oldVE).AttributeGroup = group;
        } /* setCollectionValue() */


        public int addCollectionValue(string attributeName, iAttrPrimitives collectionValue) {
            if(collectionValue == null) {
                throw new AttrPrimitivesException("addCollectionValue() method, " + 
                        "attribute - " + attributeName,
                    4);
            }
            // As in setCollectionValue, the argument must wrap a collection value; a wrapper built
            // from a plain group yields null here and a null element would be added.
            iCollectionValue cValue = ((AttrPrimitivesIPP)collectionValue).CollectionValueAP;
            return addValueElement(cValue, attributeName);
        } /* addCollectionValue() */


        public bool isOneSetOf(string attributeName) {
            attributeExists(attributeName);
            iAttribute attribute = attributeGroup.getAttribute(attributeName);
            iAttributeValue value = attribute.AttributeValue;
            // A value counts as a set only with two or more elements; a set holding one element
            // reports false.
            if(value.size() > 1) {
                return true;
            } else {
                return false;
            }
        } /* isOneSetOf() */

        
        public int size(string attributeName) {
            attributeExists(attributeName);
            iAttribute attribute = attributeGroup.getAttribute(attributeName);
            iAttributeValue value = attribute.AttributeValue;
            return value.size();
        } /* size() */


        public bool isOneSetOfMixed(string attributeName) {
            attributeExists(attributeName);
            iAttribute attribute = attributeGroup.getAttribute(attributeName);
            iAttributeValue value = attribute.AttributeValue;
            return value.isMixed();
        } /* isOneSetOfMixed() */


        public bool hasPrimitiveValue(string attributeName) {
            attributeExists(attributeName);
            iAttribute attribute = attributeGroup.getAttribute(attributeName);
            iAttributeValue value = attribute.AttributeValue;
            // An empty value or one whose first element is an out-of-band marker has no primitive
            // value; only element 0 is checked, so a mixed set starting with a real value returns
            // true.
            if(value.size() == 0) {
                return false;
            }
            if(value.getValueElement(0) is iOutOfBandValue) {
                return false;
            }
            return true;
        } /* hasPrimitiveValue() */

        
        public byte getElementPrimitiveType(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iValueElement ve = getValueElement(attributeName, elementIndex);
            // String-backed and without-language elements all report the single code 48 instead of
            // their own syntax tag, so callers cannot tell keyword, URI or text apart through this
            // method.
            if(ve is iStringValue || ve is iWithoutLangValue) {
                return 48;
            } else {

                return ve.Syntax.Tag;
            }
        } /* getElementPrimitiveType() */


        public string[] getListOfAttributeNames() {
            return attributeGroup.getListOfAttributeNames();
        } /* getListOfAttributeNames() */
    
                
        public bool containsAttribute(string attributeName) {
            return attributeGroup.containsAttribute(attributeName);
        } /* containsAttribute() */


        internal iAttributeGroup AttributeGroup {
            get {
                return attributeGroup;
            }
        } /* AttributeGroup property */


        internal iCollectionValue CollectionValueAP {
            get {
                return collectionValue;
            }
        }
        
        
        /**
         * Add a ValueElement given an attributeName.
         * <p>
         * If the IppAttribute associated with the attributeName exist then
         * value element is added to the IppAttribute.  If the attribute does
         * not exist then a new IppAttribute is created and the value element
         * is added to the IppAttributeValue.
         * <p>
         * @param IppValueElement value <p>
         * @param string attributeName <p>
         * @return int - the size of the IppAttributeValue <p>
         */
        private int addValueElement(iValueElement valueElement,
                                   string attributeName) {

            iAttributeValue attributeValue;
            // An existing attribute gets the element appended; otherwise a new attribute holding
            // just this element is created, so the returned size is 1 in that case.
            if(attributeGroup.containsAttribute(attributeName)) {
                attributeValue = attributeGroup.getAttribute(attributeName).AttributeValue;
                attributeValue.addValueElement(valueElement);
            } else {
                /* does not exist so add it.  First we need to create it */
                attributeValue = new AttributeValue(valueElement);
                ((iSimpleIteratorSupport)attributeGroup).add(new IppAttribute(attributeName, attributeValue));
            }
            return attributeValue.size();
        } /* addValueElement() */
        

        /**
         * Get a ValueElement given an attributeName and an element index
         * of the IppValueElement's position within an IppAttributeValue.
         * <p>
         * @param string attributeName <p>
         * @param int elementIndex <p>
         * @return IppValueElement <p>
         */
        private iValueElement getValueElement(string attributeName, int elementIndex) {
             iAttribute attribute = attributeGroup.getAttribute(attributeName);
             iAttributeValue attributeValue =  attribute.AttributeValue;
            
             // Only IndexOutOfRangeException is wrapped; a negative index or any other exception
             // type from the value passes through unchanged.
             try {
                 return attributeValue.getValueElement(elementIndex);
             } catch(System.IndexOutOfRangeException ex) {
                throw new AttrPrimitivesException("getValueElement() element index " +
                        "is out of bounds - " + elementIndex, ex,
                    -1);
             }
        } /* getValueElement() */


        /**
         * Get a ValueElement given an attributeName and an element index
         * of the IppValueElement's position within an IppAttributeValue.
         * The IppSyntax ippSyntax is used to point out that an attributeValue
         * element might contain a choice of types.
         * <p>
         * @param string attributeName <p>
         * @param int elementIndex <p>
         * @param IppSyntax ippSyntax <p>
         * @return IppValueElement <p>
         */
        private iValueElement getValueElement(IppSyntax ippSyntax, string attributeName,
                                             int elementIndex) {
            // No existence check is made here, so every public caller runs attributeExists first
            // to get error code 3 instead of a failure on a missing attribute.
            iAttribute attribute = attributeGroup.getAttribute(attributeName);
            iAttributeValue attributeValue =  attribute.AttributeValue;
            

            iValueElement ve;
            try {
                ve = attributeValue.getValueElement(elementIndex);
            } catch(System.IndexOutOfRangeException ex) {
                throw new AttrPrimitivesException("getValueElement() element index " +
                        "is out of bounds - " + elementIndex, ex,
                        -1);
            }
             

            // The syntax must match exactly; for example a TEXT_WITH_LANGUAGE element fails when
            // TEXT_WITHOUT_LANGUAGE is asked for, which is why the text and name getters check
            // both syntaxes themselves.
            if(ve.Syntax.Equals(ippSyntax)) {
                return ve;
            } else {
                throw new AttrPrimitivesException(attributeName + 
                                    " element = " + elementIndex + 
                                    "  is " + ve.Syntax + ", expected " + ippSyntax, 
                                    1);
            }
        } /* getValueElement() */
        
        
        /**
         * An internal helper method to determine if an attribute exists.
         * If the attribute does not exist an AttrPrimitiveException
         * is thrown.
         * <p>
         * @param string attributeName <p>
         * @exception AttrPrimitivesException <p>
         * <p>
         */
        private void attributeExists(string attributeName) {
            // Missing attributes are reported with error code 3; type mismatches use 1, null
            // collection arguments 4 and bad indexes -1.
            if(attributeGroup.containsAttribute(attributeName)) {
                return;
            } else {
                throw new AttrPrimitivesException(attributeName,
                    3);
            }
        } /* attributeExists() */

        
        /**
         * Default implementation does a shallow copy. <p>
         * This has been added into this class to help protocol independent code 
         * in the APVLib based media service encapsulate protocol specific code.
         * However, this is a protocol dependent method implementation.
         * <p>
         *
         * @return AttrPrimititives
         */
        public iAttrPrimitives copy() {

            // A wrapper built from a collection copies the collection value and keeps it, so the
            // copy can still be passed to the collection setters; otherwise only the group is
            // copied.
            if(collectionValue == null) {
                return new AttrPrimitivesIPP(attributeGroup.copy());
            } else {
               return new AttrPrimitivesIPP((iCollectionValue)collectionValue.copy()); 
            }
            
        } /* copy() */

        
        /**
         * Remove an Attribute identified by ElementIndex from an Attribute 
         * Group identified by attributeName <p>
         *
         * @param attributeName  - a String containing attributeName located 
         * in a Attribute Group of type iAttributeGroup 
         * @param elementIndex - the position of an element within an AttributeValueSet
         * identified by attributeName if a set of values is associated with the 
         * attributeName.  The same attit identifying an ValueElement within
         * an AttributteValueSet. The index value or position is zero based.
         * @return int - the size of the IppAttributeValue <p>
         *
         */
        public int removeElement(string attributeName, int elementIndex) {
            attributeExists(attributeName);
            iAttributeValue attributeValue = attributeGroup.getAttribute(attributeName).AttributeValue;
            // The element is looked up by index first so an out-of-range index raises the wrapped
            // error before anything is removed; the returned size counts what is left, and can be
            // 0 while the attribute itself stays in the group.
            iValueElement oldVE = getValueElement(attributeName, elementIndex);
            attributeValue.removeValueElement(oldVE);
            
            return attributeValue.size();
        }

    
         /**
          * Remove an Attribute identified by attributeName from an Attribute
          * Group <p>
          *
          * @param attributeName  - a String containing attributeName located 
          * in a Attribute Group of type iAttributeGroup 
          *
          */
        public void removeAttribute(string attributeName) {
            attributeExists(attributeName);
            // The whole attribute and all its elements leave the group, unlike removeElement,
            // which only shrinks the value.
            attributeGroup.removeAttribute(attributeGroup.getAttribute(attributeName));
        }

    
        public iAttrPrimitivesIPP getCollectionValueIPP(string attributeName, int elementIndex) {
            return (iAttrPrimitivesIPP)getCollectionValue(attributeName, elementIndex);
        }

        public void setCollectionValueIPP(string attributeName, int elementIndex,
                                          iAttrPrimitivesIPP collectionValue) {
            setCollectionValue(attributeName, elementIndex, (iAttrPrimitives)collectionValue);
        }

        public int addCollectionValueIPP(string attributeName, iAttrPrimitivesIPP collectionValue) {
            // This resolves to the iAttrPrimitives overload, so the same requirement on the
            // wrapper applies.
            return addCollectionValue(attributeName, collectionValue);
        }
            
    
        public string[] getListOfOutOfBandAttributeNames() {
            // Returns every attribute name in the group, not only the ones holding out-of-band
            // values.
            return attributeGroup.getListOfAttributeNames(); /* identical to attributes */
        } /* getListOfOutOfBandAttributeNames() */


        /**
         * This is a protocol dependent method but not really protocol indepedent.
         * APVLib had an originial design that was based upon this implementation.
         * When I discovered that IPP implemented ValueElement.Classes as
         * Value.Types I was able to simplify the independent methods.
         * <p>
         * @param int outOfBandType <p>
         * @return iValueElement - the valueElement associated with the Out Of Band 
         * value that is being requested <p>
         */
        private iValueElement getOutOfBandValueElement(int outOfBandType) {

            iValueElement outOfBandElement = null;
            switch(outOfBandType) {
                // Each case number is taken as an IPP out-of-band value tag and mapped to the
                // matching factory marker; 20 and anything above 23 fall to the default branch and
                // throw.
                case 16:
                    outOfBandElement = veFactory.makeUnsupportedValue();
                    break;
                case 17:
                    outOfBandElement = veFactory.makeDefaultValue();
                    break;
                case 18:
                    outOfBandElement = veFactory.makeUnknownValue();
                    break;
                case 19:
                    outOfBandElement = veFactory.makeNoValueValue();
                    break;
                case 21:
                    outOfBandElement = veFactory.makeNotSettableValue();
                    break;
                case 22:
                    outOfBandElement = veFactory.makeDelAttributeValue();
                    break;
                case 23:
                    outOfBandElement = veFactory.makeAdminDefineValue();
                    break;
                default:
                    throw new AttrPrimitivesException("Out of band syntax " + 
                            "specified in addOutOfBandAttribute() method does not exist",
                            1);
            }
            return outOfBandElement;
        } /* getOutOfBandValueElement() */
        

        /**
         * Add an attributeName with an out of band attribute value.
         * Implementation is IPP protocol dependent,
         * using value tags to defined the type of IppAttributeValue used.
         *
         * @param outOfBandType - an short of bit[s] to represent an out of
         * band tag.  Defined as constants in class AttributeGroup.
         * @param attributeName - name of the attribute to be added.
         */
        public void addOutOfBandAttribute(
            int outOfBandType, 
            string attributeName) {

            iValueElement outOfBandElement = getOutOfBandValueElement(outOfBandType);
            addValueElement(outOfBandElement, attributeName);
        } /* addOutOfBandAttribute() */


        /**
         * Sets an attributeName with an out of band attribute value. Implementation
         * is IPP protocol dependent.  Out of band attributes can be "set" from
         * a non-IPP based usage of the AttributeGroup, such as the
         * {@link Obrefen.ObrefenRequestResponse}.
         *
         * @param outOfBandType - an short of bit[s] to represent an out of band tag.
         * @param attributeName - name of the attribute to be set.
         * When the attribute already is a out of band attribute then the
         * type is changed to the new out of band type.
         * @see Obrefen.ObrefenRequestResponse
         */
        public void setOutOfBandAttribute(
            int outOfBandType, 
            string attributeName) {

            attributeExists(attributeName);
            iValueElement outOfBandElement = getOutOfBandValueElement(outOfBandType);
            iAttribute attribute = attributeGroup.getAttribute(attributeName);
            iAttributeValue attrValue = attribute.AttributeValue;
            // Only element 0 is replaced, so any further elements of a multi-valued attribute stay
            // in place after the out-of-band marker is added; an attribute with no elements fails
            // here before anything is removed.
            iValueElement oldVE = attrValue.getValueElement(0);
            attrValue.removeValueElement(oldVE);
            // The marker is appended after the removal, so on a single-valued attribute it ends up
            // as the only element.
            attrValue.addValueElement(outOfBandElement);
        } /* setOutOfBandAttribute() */


        /**
         * Gets the type of out of band stored within the named attribute.
         * Behavior is undefined when
         * the named attribute is not an out of band attribute.
         *
         * @param attributeName - the name of an out of band attribute.
         * @return A byte representing the type of out of band attribute. Valid
         * values are IPP_UNSUPPORTED_VALUE, IPP_UNKNOWN_VALUE, IPP_DEFAULT_VALUE,
         * IPP_NO_VALUE, IPP_NOT_SETTABLE, IPP_DELETE_ATTRIBUTE, IPP_ADMIN_DEFINE.
         * No other values can be returned.
         */
        public byte getOutOfBandAttributeType(string attributeName) {
            attributeExists(attributeName);
            // Element 0 is read without a syntax check, so on an ordinary attribute this returns
            // that element's own syntax tag rather than failing.
            iValueElement ve = getValueElement(attributeName, 0);
            return ve.Syntax.Tag;
        } /* getOutOfBandAttributeType() */
               
        public override string ToString() {
            string value = attributeGroup.ToString();
            // An empty group string gets a fixed label so the result is never empty.
            if(value.Equals("")) {
                return "APV Container";
            } else {
                return "APV contains Attribute Group - " + value;
            }
        }
    } /* Class AttrPrimitivesIPP */
 } /* namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData */
