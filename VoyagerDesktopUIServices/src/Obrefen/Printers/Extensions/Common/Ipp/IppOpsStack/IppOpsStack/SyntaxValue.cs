/*
 * Holds the one-byte IPP value tags, each paired with a display string. DecodeAttributeValue
 * switches on the byte constants to decide how many bytes a value takes and how to turn them into
 * text. isSetOf uses them to tell additional values apart from collection markers.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    public class SyntaxValue
	{
        /// <summary>
        /// Out-of-band tags 16 to 23 mark an attribute as unsupported, unknown, without value and
        /// the like, and carry no value bytes. SyntaxValue.UNKNOWN is 18 and is unrelated to
        /// DelimiterTag.UNKNOWN, which is -1.
        /// </summary>
        public const byte UNSUPPORTED = (byte)16;
        public const string UNSUPPORTED_STR = "unsupported";
        public const byte DEFAULT = (byte)17;
        public const string DEFAULT_STR = "default";
        public const byte UNKNOWN = (byte)18;
        public const string UNKNOWN_STR = "unknown";
        public const byte NO_VALUE = (byte)19;
        public const string NO_VALUE_STR = "no value";
        public const byte NOT_SETTABLE = (byte)21;
        public const string NOT_SETTABLE_STR = "not settable";
        public const byte DELETE_ATTRIBUTE = (byte)22;
        public const string DELETE_ATTRIBUTE_STR = "delete attribute";
        public const byte ADMIN_DEFINE = (byte)23;
        public const string ADMIN_DEFINE_STR = "admin define";

        /// <summary>
        /// INTEGER and ENUM are decoded as one 32-bit value, BOOLEAN as a single 0 or 1 byte.
        /// </summary>
        public const byte INTEGER = (byte)33;
        public const string INTEGER_STR = "integer";
        public const byte BOOLEAN = (byte)34;
        public const string BOOLEAN_STR = "boolean";
        public const byte ENUM = (byte)35;
        public const string ENUM_STR = "enum";
        /// <summary>
        /// Tags 48 to 55 have fixed or structured layouts in the decoder. dateTime must be exactly
        /// 11 bytes, resolution is two 32-bit numbers plus a unit byte, and rangeOfInteger is two
        /// 32-bit numbers.
        /// </summary>
        public const byte OCTET_STRING = (byte)48;
        public const string OCTETSTRING_STR = "octetString";
        public const byte DATE_TIME = (byte)49;
        public const string DATE_TIME_STR = "dateTime";
        public const byte RESOLUTION = (byte)50;
        public const string RESOLUTION_STR = "resolution";
        public const byte RANGE_OF_INTEGER = (byte)51;
        public const string RANGE_OF_INTEGER_STR = "rangeOfInteger";
        public const byte BEG_COLLECTION = (byte)52;
        public const string BEG_COLLECTION_STR = "begCollection";
        public const byte TEXT_WITH_LANGUAGE = (byte)53;
        public const string TEXTWITHLANGUAGE_STR = "textWithLanguage";
        public const byte NAME_WITH_LANGUAGE = (byte)54;
        public const string NAME_WITH_LANGUAGE_STR = "nameWithLanguage";
        public const byte END_COLLECTION = (byte)55;
        public const string ENDCOLLECTION_STR = "endCollection";
        /// <summary>
        /// Character-string tags run from 65 on. The *_STR texts are syntax names, whereas
        /// mapSyntaxValue in DecodeAttributeValue returns its own uppercase names instead of these.
        /// </summary>
        public const byte TEXT_WITHOUT_LANGUAGE = (byte)65;
        public const string TEXT_WITHOUT_LANGUAGE_STR = "textWithoutLanguage";
        public const byte NAME_WITHOUT_LANGUAGE = (byte)66;
        public const string NAME_WITHOUT_LANGUAGE_STR = "nameWithoutLanguage";
        public const byte KEYWORD = (byte)68;
        public const string KEYWORD_STR = "keyword";
        public const byte URI = (byte)69;
        public const string URI_STR = "uri";
        public const byte URI_SCHEME = (byte)70;
        public const string URI_SCHEME_STR = "uriScheme";
        public const byte CHAR_SET = (byte)71;
        public const string CHAR_SET_STR = "charset";
        public const byte NATURAL_LANGUAGE = (byte)72;
        public const string NATURAL_LANGUAGE_STR = "naturalLanguage";
        public const byte MIME_MEDIA_TYPE = (byte)73;
        public const string MIME_MEDIA_TYPE_STR = "mimeMediaType";
        public const byte MEMBER_ATTR_NAME = (byte)74;
        public const string MEMBER_ATTR_NAME_STR = "memberAttrName";
	}
}
