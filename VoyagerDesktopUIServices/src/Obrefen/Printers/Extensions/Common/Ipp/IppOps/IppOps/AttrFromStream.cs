/*
 * Turns one decoded record into value elements on demand. The constructor reads the record from
 * the decoder once and keeps its flat list of tag bytes and text fields, with a cursor at zero.
 * Each getNextValueElement call takes the tag at the cursor, gathers the following fields up to
 * the next byte, and has the shared factory build the matching element. Collection marker records
 * get their list replaced, so they yield one collection value or none.
 */
namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps
{
    #region Imports

    using System.Collections;
    using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData;
    using Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack;
    using Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStackAuxiliary;

    #endregion

    /// <summary>
    /// One record of the response stream, as DataStream reads it: a delimiter tag, an attribute
    /// (or collection member) with its values, or a begin-collection, member-name or
    /// end-collection marker. The decoder gives the values as syntax tags each followed by the
    /// value's text fields; they are turned into value elements one at a time.
    /// </summary>
    internal class AttrFromStream
    {
        /// <summary>
        /// Static, so all records share one factory for every element they build.
        /// </summary>
        private static iValueElementFactory veFactory = new ValueElementFactory();

        private AuxAttributeValue attribute;
        private ArrayList values;
        private int position;

        internal AttrFromStream(DecodeAttributeValue decoder)
        {
            this.attribute = decoder.decodeAttribute();
            // A null value list from the decoder becomes empty, so hasNext is false and
            // getNextValueElement returns null at once.
            this.values = this.attribute.Value ?? new ArrayList();
            this.position = 0;

            // The collection markers come with their value alone, without a syntax tag in front.
            byte tag = this.attribute.getTag();
            // End-collection and member-name records yield no value elements.
            if (tag == SyntaxValue.END_COLLECTION || tag == SyntaxValue.MEMBER_ATTR_NAME)
            {
                this.values = new ArrayList();
            }
            else if (tag == SyntaxValue.BEG_COLLECTION)
            {
                // A begin-collection record holds only its own tag, so it yields exactly one
                // collection value, made with no attribute group.
                this.values = new ArrayList();
                this.values.Add(tag);
            }
        }

        internal byte Tag
        {
            get { return this.attribute.getTag(); }
        }

        internal string Name
        {
            get { return this.attribute.Name; }
        }

        internal bool IsEndOfStream
        {
            get { return this.attribute.EndOfStream; }
        }

        internal bool hasNext()
        {
            return this.position < this.values.Count;
        }

        /// <summary>
        /// Returns the next value element, or null when the record holds no more values.
        /// </summary>
        internal iValueElement getNextValueElement()
        {
            if (!hasNext())
            {
                return null;
            }

            // The entry at the cursor has to be a tag byte; any other entry makes this cast throw
            // InvalidCastException.
            byte tag = (byte)this.values[this.position++];
            ArrayList fields = new ArrayList();
            // Fields run up to the next byte entry or the list's end, and null ones become empty
            // strings. Example: for [INTEGER, "42", KEYWORD, "a4"] the first call reads fields
            // ["42"] and stops with the cursor at 2, and the second call reads the keyword.
            while (hasNext() && !(this.values[this.position] is byte))
            {
                fields.Add(this.values[this.position++] ?? string.Empty);
            }

            switch (tag)
            {
                // Out-of-band tags build their element without looking at any fields.
                case SyntaxValue.UNSUPPORTED: return veFactory.makeUnsupportedValue();
                case SyntaxValue.DEFAULT: return veFactory.makeDefaultValue();
                case SyntaxValue.UNKNOWN: return veFactory.makeUnknownValue();
                case SyntaxValue.NO_VALUE: return veFactory.makeNoValueValue();
                case SyntaxValue.NOT_SETTABLE: return veFactory.makeNotSettableValue();
                case SyntaxValue.DELETE_ATTRIBUTE: return veFactory.makeDelAttributeValue();
                case SyntaxValue.ADMIN_DEFINE: return veFactory.makeAdminDefineValue();

                case SyntaxValue.INTEGER: return veFactory.makeIntegerValue(field(fields, 0));
                case SyntaxValue.ENUM: return veFactory.makeEnumValue(field(fields, 0));
                case SyntaxValue.BOOLEAN: return veFactory.makeBooleanValue(field(fields, 0));
                // Fields are taken by position: 0 and 1 for the range's low and high ends, 0 to 2
                // for cross-feed, feed and units, and 0 to 9 for the date and time parts.
                case SyntaxValue.RANGE_OF_INTEGER: return veFactory.makeRangeOfIntValue(field(fields, 0), field(fields, 1));
                case SyntaxValue.RESOLUTION: return veFactory.makeResolutionValue(field(fields, 0), field(fields, 1), field(fields, 2));
                case SyntaxValue.DATE_TIME:
                    return veFactory.makeDateTimeValue(field(fields, 0), field(fields, 1), field(fields, 2), field(fields, 3),
                                                       field(fields, 4), field(fields, 5), field(fields, 6), field(fields, 7),
                                                       field(fields, 8), field(fields, 9));

                case SyntaxValue.BEG_COLLECTION: return veFactory.makeCollectionValue(null);

                // The decoder gives the language first, then the text.
                case SyntaxValue.TEXT_WITH_LANGUAGE: return veFactory.makeTextWithLangValue(field(fields, 1), field(fields, 0));
                case SyntaxValue.NAME_WITH_LANGUAGE: return veFactory.makeNameWithLangValue(field(fields, 1), field(fields, 0));
                case SyntaxValue.TEXT_WITHOUT_LANGUAGE: return veFactory.makeTextWithoutLangValue(field(fields, 0));
                case SyntaxValue.NAME_WITHOUT_LANGUAGE: return veFactory.makeNameWithoutLangValue(field(fields, 0));

                case SyntaxValue.OCTET_STRING: return veFactory.makeOctetStringValue(field(fields, 0));
                case SyntaxValue.KEYWORD: return veFactory.makeKeywordValue(field(fields, 0));
                case SyntaxValue.URI: return veFactory.makeURIValue(field(fields, 0));
                case SyntaxValue.URI_SCHEME: return veFactory.makeUriSchemeValue(field(fields, 0));
                case SyntaxValue.CHAR_SET: return veFactory.makeCharsetValue(field(fields, 0));
                case SyntaxValue.NATURAL_LANGUAGE: return veFactory.makeNaturalLangValue(field(fields, 0));
                case SyntaxValue.MIME_MEDIA_TYPE: return veFactory.makeMimeMediaTypeValue(field(fields, 0));

                // A tag with no case here throws IPPEncodingException with that tag.
                default:
                    throw new IPPEncodingException(tag);
            }
        }

        /// <summary>
        /// An index past the gathered fields gives an empty string instead of an exception, so a
        /// record with too few fields still reaches the factory; a RANGE_OF_INTEGER record with one
        /// field passes "" as the maximum.
        /// </summary>
        private static string field(ArrayList fields, int index)
        {
            return index < fields.Count ? (string)fields[index] : string.Empty;
        }
    }
}
