using System;

using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    /// <summary>
    /// Builds value elements with the correct syntax; each text overload parses its input and lets
    /// parse exceptions propagate to the caller.
    /// </summary>
    public class ValueElementFactory : iValueElementFactory
    {

        // @param       year
        // @param       month
        // @param       date
        // @param       hour                
        // @param       minute              
        // @param       second              
        // @param       decaSecond          
        // @param       sign                
        // @param       hourOffset          
        // @param       minuteOffset        
        // @returns     DateTimeValue       
        public iDateTimeValue makeDateTimeValue(int year, int month,
                                     int date, int hour, int minute, int second,
                                     int decaSecond, String sign, int hourOffset,
                                     int minuteOffset)
        {
            return new DateTimeValue(year, month, date, hour, minute, second, decaSecond, sign, hourOffset, minuteOffset);
        }


        /// <summary>
        /// This overload will pass the newly constructed DateTimeValue to the
        /// Public interface(Ipp) which will then be available for other DLLs
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="date"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        /// <param name="decaSecond"></param>
        /// <param name="sign"></param>
        /// <param name="hourOffset"></param>
        /// <param name="minuteOffset"></param>
        /// <returns></returns>
        public iDateTimeValue makeDateTimeValue(String year, String month,
                                     String date, String hour, String minute,
                                     String second, String decaSecond, String sign, String hourOffset,
                                     String minuteOffset)
        {
            // Int32.Parse uses the current culture and throws on null, empty or out-of-range text;
            // sign is passed through unparsed.
            return new DateTimeValue(Int32.Parse(year), Int32.Parse(month),
                                     Int32.Parse(date), Int32.Parse(hour),
                                     Int32.Parse(minute), Int32.Parse(second),
                                     Int32.Parse(decaSecond), sign,
                                     Int32.Parse(hourOffset), Int32.Parse(minuteOffset));
        }

        // @param       minValue
        // @param       maxValue
        // @returns     RangeOfIntValue
        public iRangeOfIntValue makeRangeOfIntValue(int minValue,
                                     int maxValue)
        {
            return new RangeOfIntValue(minValue, maxValue);
        }

        /// <summary>
        /// This overload will pass the newly constructed RangeOfIntValue to the
        /// Public interface(Ipp) which will then be available for other DLLs
        /// </summary>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public iRangeOfIntValue makeRangeOfIntValue(String minValue,
                                     String maxValue)
        {
            // Both bounds are parsed independently, and the order of min and max is not checked.
            return new RangeOfIntValue(Int32.Parse(minValue), Int32.Parse(maxValue));
        }

        // @param       crossFeedDirection
        // @param       feedDirection
        // @param       units
        // @returns     ResolutionValue
        public iResolutionValue makeResolutionValue(int crossFeedDirection,
                                     int feedDirection, byte units)
        {
            return new ResolutionValue(crossFeedDirection, feedDirection, units);
        }

        /// <summary>
        /// This overload will pass the newly constructed ResolutionValue to the
        /// Public interface(Ipp) which will then be available for other DLLs
        /// </summary>
        /// <param name="crossFeedDirection"></param>
        /// <param name="feedDirection"></param>
        /// <param name="units"></param>
        /// <returns></returns>
        public iResolutionValue makeResolutionValue(String crossFeedDirection,
                                     String feedDirection, String units)
        {
            // units goes through Byte.Parse, so text such as "256" or "-1" throws
            // OverflowException.
            return new ResolutionValue(Int32.Parse(crossFeedDirection),
                                     Int32.Parse(feedDirection), Byte.Parse(units));
        }

        // @param       value
        // @param       locale
        // @returns     WithLangValue
        public iWithLangValue makeTextWithLangValue(string value, string locale)
        {
            // Passing a null value or locale throws ArgumentNullException from the WithLangValue
            // constructors.
            return new WithLangValue(IppSyntax.TEXT_WITH_LANGUAGE, value, locale);
        }

        // @param       value
        // @param       locale
        // @returns     WithLangValue
        public iWithLangValue makeNameWithLangValue(string value, string locale)
        {
            return new WithLangValue(IppSyntax.NAME_WITH_LANGUAGE, value, locale);
        }

        // @returns     OutOfBandValue
        public iOutOfBandValue makeUnsupportedValue()
        {
            // Each of these factories differs only in the syntax tag given to the marker.
            return new OutOfBandValue(IppSyntax.UNSUPPORTED);
        }

        // @returns     OutOfBandValue
        public iOutOfBandValue makeDefaultValue()
        {
            return new OutOfBandValue(IppSyntax.DEFAULT);
        }

        // @returns     OutOfBandValue
        public iOutOfBandValue makeUnknownValue()
        {
            return new OutOfBandValue(IppSyntax.UNKNOWN);
        }

        // @returns     OutOfBandValue
        public iOutOfBandValue makeNoValueValue()
        {
            return new OutOfBandValue(IppSyntax.NO_VALUE);
        }

        // @returns     OutOfBandValue
        public iOutOfBandValue makeNotSettableValue()
        {
            return new OutOfBandValue(IppSyntax.NOT_SETTABLE);
        }

        // @returns     OutOfBandValue
        public iOutOfBandValue makeDelAttributeValue()
        {
            return new OutOfBandValue(IppSyntax.DELETE_ATTRIBUTE);
        }

        // @returns     OutOfBandValue
        public iOutOfBandValue makeAdminDefineValue()
        {
            return new OutOfBandValue(IppSyntax.ADMIN_DEFINE);
        }


        // @returns     BooleanValue
        public iBooleanValue makeBooleanValue(bool value)
        {
            return new BooleanValue(value);
        }

        /// <summary>
        /// This overload will pass the newly constructed BooleanValue to the
        /// Public interface(Ipp) which will then be available for other DLLs
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public iBooleanValue makeBooleanValue(String value)
        {
            // Boolean.Parse accepts "true" or "false" in any letter case, with surrounding
            // whitespace, and throws on anything else.
            return new BooleanValue(Boolean.Parse(value));
        }

        // @param       value
        // @returns     IntegerValue
        public iIntegerValue makeEnumValue(int value)
        {
            return new IntegerValue(IppSyntax.ENUM, value);
        }

        /// <summary>
        /// This overload will pass the newly constructed IntegerValue to the
        /// Public interface(Ipp) which will then be available for other DLLs
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public iIntegerValue makeEnumValue(string value)
        {
            // A "0x" or "0X" prefix selects hexadecimal parsing; e.g. "0x0A" gives 10. Any other
            // text is parsed as decimal. A null value throws NullReferenceException here.
            if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                value = value.Substring(2);
                // HexNumber allows no sign and reads 8 digits as two's complement, so "0xFFFFFFFF"
                // gives -1; an empty remainder such as "0x" throws FormatException.
                int num = Int32.Parse(value, System.Globalization.NumberStyles.HexNumber);
                return new IntegerValue(IppSyntax.ENUM, num);
            }

            return new IntegerValue(IppSyntax.ENUM, Int32.Parse(value));
        }

        // @param       value
        // @returns     IntegerValue
        public iIntegerValue makeIntegerValue(int value)
        {
            return new IntegerValue(value);
        }

        /// <summary>
        /// This overload will pass the newly constructed IntegerValue to the
        /// Public interface(Ipp) which will then be available for other DLLs
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public iIntegerValue makeIntegerValue(String value)
        {
            return new IntegerValue(Int32.Parse(value));
        }

        // @param       value
        // @returns     StringValue
        public iStringValue makeOctetStringValue(string value)
        {
            return new StringValue(IppSyntax.OCTET_STRING, value);
        }

        // @returns     StringValue
        public iStringValue makeBegCollectionTagValue()
        {
            // The begin tag is represented as a COLLECTION-syntax string with an empty value,
            // since StringValue rejects null.
            return new StringValue(IppSyntax.COLLECTION, "");
        }

        // @param       memberAttrName
        // @returns     StringValue
        public iStringValue makeMemberAttrNameTagValue(string memberAttrName)
        {
            return new StringValue(IppSyntax.MEMBER_ATTR_NAME, memberAttrName);
        }

        // @returns     StringValue

        public iStringValue makeEndCollectionTagValue()
        {
            // The end tag likewise uses an empty string as its value.
            return new StringValue(IppSyntax.END_COLLECTION, "");
        }

        // @param       value
        // @returns     StringValue
        public iStringValue makeKeywordValue(string value)
        {
            return new StringValue(IppSyntax.KEYWORD, value);
        }

        // @param       value
        // @returns     StringValue
        public iStringValue makeCharsetValue(string value)
        {
            return new StringValue(IppSyntax.CHARSET, value);
        }

        // @param       value
        // @returns     StringValue
        public iStringValue makeNaturalLangValue(string value)
        {
            return new StringValue(IppSyntax.NATURAL_LANGUAGE, value);
        }

        // @param       value
        // @returns     StringValue
        public iStringValue makeMimeMediaTypeValue(string value)
        {
            return new StringValue(IppSyntax.MIME_MEDIA_TYPE, value);
        }

        // @param       value
        // @returns     WithoutLangValue
        public iWithoutLangValue makeTextWithoutLangValue(string value)
        {
            // Text without a language is always tagged with the utf-8 charset.
            return new WithoutLangValue(IppSyntax.TEXT_WITHOUT_LANGUAGE, value, "utf-8");
        }

        // @param       value
        // @returns     WithoutLangValue
        public iWithoutLangValue makeNameWithoutLangValue(string value)
        {
            return new WithoutLangValue(IppSyntax.NAME_WITHOUT_LANGUAGE, value, "utf-8");
        }

        // @param       value
        // @returns     WithoutLangValue
        public iWithoutLangValue makeUriSchemeValue(string value)
        {
            return new WithoutLangValue(IppSyntax.URI_SCHEME, value, "utf-8");
        }

        // @param       value
        // @returns     StringValue
        public iStringValue makeURIValue(string value)
        {
            // Stored as a plain StringValue with no URI validation.
            return new StringValue(IppSyntax.URI, value);
        }

        // @returns     CollectionValue
        public iCollectionValue makeCollectionValue(iAttributeGroup attributeGroup)
        {

            // Both branches yield an empty group for a null argument; the check only chooses which
            // constructor runs.
            return (attributeGroup == null ? new CollectionValue() : new CollectionValue(attributeGroup));
        }

    }
}
