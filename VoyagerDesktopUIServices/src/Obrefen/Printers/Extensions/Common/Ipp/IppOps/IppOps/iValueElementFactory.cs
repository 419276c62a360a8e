/*
 * Declares make methods for the value syntaxes, with the out-of-band ones taking no arguments
 * since only their syntax differs. Range, resolution, boolean, enum and integer have a typed
 * overload beside the string one, while the remaining syntaxes take strings only. AttrFromStream
 * calls the string forms with decoded fields.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    /// <summary>
    /// Makes value elements with the right syntax, from typed values or from their string form.
    /// </summary>
    public interface iValueElementFactory
    {
        /// <summary>
        /// Takes the ten fields in the order of iDateTimeValue's properties, all as strings.
        /// </summary>
        iDateTimeValue makeDateTimeValue(string year, string month, string date, string hour, string minute,
                                         string second, string decaSecond, string sign, string hourOffset,
                                         string minuteOffset);

        iRangeOfIntValue makeRangeOfIntValue(int minValue, int maxValue);

        iRangeOfIntValue makeRangeOfIntValue(string minValue, string maxValue);

        iResolutionValue makeResolutionValue(int crossFeedDirection, int feedDirection, byte units);

        iResolutionValue makeResolutionValue(string crossFeedDirection, string feedDirection, string units);

        /// <summary>
        /// The value comes before the locale in both with-language methods.
        /// </summary>
        iWithLangValue makeTextWithLangValue(string value, string locale);

        iWithLangValue makeNameWithLangValue(string value, string locale);

        iOutOfBandValue makeUnsupportedValue();

        iOutOfBandValue makeDefaultValue();

        iOutOfBandValue makeUnknownValue();

        iOutOfBandValue makeNoValueValue();

        iOutOfBandValue makeNotSettableValue();

        iOutOfBandValue makeDelAttributeValue();

        iOutOfBandValue makeAdminDefineValue();

        iBooleanValue makeBooleanValue(bool value);

        iBooleanValue makeBooleanValue(string value);

        /// <summary>
        /// Enum and integer values both come back as iIntegerValue.
        /// </summary>
        iIntegerValue makeEnumValue(int value);

        iIntegerValue makeEnumValue(string value);

        iIntegerValue makeIntegerValue(int value);

        iIntegerValue makeIntegerValue(string value);

        iStringValue makeOctetStringValue(string value);

        iStringValue makeKeywordValue(string value);

        iStringValue makeCharsetValue(string value);

        iStringValue makeNaturalLangValue(string value);

        iStringValue makeMimeMediaTypeValue(string value);

        iWithoutLangValue makeTextWithoutLangValue(string value);

        iWithoutLangValue makeNameWithoutLangValue(string value);

        /// <summary>
        /// URI-scheme values come back as iWithoutLangValue, while makeURIValue returns
        /// iStringValue.
        /// </summary>
        iWithoutLangValue makeUriSchemeValue(string value);

        iStringValue makeURIValue(string value);

        /// <summary>
        /// AttrFromStream passes null here for a begin-collection record.
        /// </summary>
        iCollectionValue makeCollectionValue(iAttributeGroup attributeGroup);
    }
}
