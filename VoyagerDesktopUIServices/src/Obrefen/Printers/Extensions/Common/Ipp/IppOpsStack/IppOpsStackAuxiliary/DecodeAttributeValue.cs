/*
 * Decodes the attribute section of an IPP response into AuxAttributeValue objects, one attribute
 * per call. Each decodeAttribute call continues from the current stream position and reads a tag,
 * a name and a value. It then peeks ahead with isSetOf to pull in further values of the same
 * attribute, and stops at the next attribute, a group delimiter or the end of data. Values go into
 * a flat ArrayList in which each value's syntax tag precedes its text. attrName and previousTag
 * survive between calls.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStackAuxiliary
{
	/// <summary>
	/// This class is to decode the response data from the printer into a Key pair mapping.  The 
	/// key is the IPP attribute name, based on the encoded byte.  The mapping value is the value
	/// decoded from the printer.
	/// </summary>
	public class DecodeAttributeValue
	{
		/// <summary>
		/// A dateTime value must be exactly 11 bytes: a 2-byte year plus nine single bytes.
		/// </summary>
		private static readonly int DATE_TIME_SIZE = 11;

        /// <summary>
        /// ASCII code of '-' in the UTC direction byte. Any other byte there is reported as '+'.
        /// </summary>
        private static readonly byte MINUS_CHAR = 45;

		/// <summary>
		/// data and stream cover the same bytes. stream reads the big-endian numbers, while data is
		/// used directly to save and restore the position when isSetOf peeks ahead.
		/// </summary>
		private MemoryStream data;
		private IppOpsStack.DataInputStream stream;

        /// <summary>
        /// The last value tag decoded, kept across calls so that the value after a memberAttrName
        /// can be given that member's name.
        /// </summary>
        private byte previousTag;
        /// <summary>
        /// The current attribute or member name, also kept across calls. A value with a zero-length
        /// name keeps whatever name an earlier read left here.
        /// </summary>
        private string attrName;
        private AuxAttributeValue attr;
		/// <summary>
		/// This CTOR is to take in the byte stream data.
		/// </summary>
		/// <param name="input"> byte stream data from the printer response </param>
		public DecodeAttributeValue(byte[] input)
		{
			data = new MemoryStream(input);
			stream = new IppOpsStack.DataInputStream(data);
			data.Seek(0, SeekOrigin.Begin);
		}

		/// <summary>
		/// decode the response data from the printer into a key pair mapping.
		/// </summary>
        public AuxAttributeValue decodeAttribute()
		{
            // Each call starts a fresh result and also stores it in attr, exposed through AValue,
            // until the next call replaces it.
            attr = new AuxAttributeValue();
            decodeAttribute(attr);
            return attr;
		}

        protected internal AuxAttributeValue AValue
        {
            get { return attr; }
        }

        protected internal MemoryStream BAStream
        {
            get { return data; }
        }
		/// <summary>
		/// decode the response data from the printer into a key pair mapping.
		/// </summary>
        public void decodeAttribute(AuxAttributeValue attribute) 
        {
            // While setOf is true, isSetOf has already consumed the next value's tag and zero name
            // length, so the loop reads only the value length.
            short length = 0;
            short stringSize = 0;
            byte currentTag = 0x00;
            bool streamEOF = false;
            bool setOf = false;
            ArrayList valueCollection = new ArrayList();
            string value = null;

            // Text values start out decoded as UTF-8. An attributes-charset value read in this
            // same call switches the encoding for text and name values decoded after it in the
            // call.
            string attributeCharacterSet = "utf-8";
            string attributeNaturalLanguage = "en-us";

            while (!streamEOF)
            {
                try
                {
                    if (setOf == false)
                    {
                        currentTag = getTag();
                        // Tags 0x00 to 0x0F are group delimiters such as end-of-attributes. The
                        // delimiter becomes the attribute's tag and the call returns without
                        // touching Value or Name, so the caller can start the next group.
                        if (isGroupTag(currentTag))
                        {
                            attribute.setTag(currentTag);
                            break;
                        }

                        // The name length is a signed 16-bit field that getLength rejects when
                        // negative. A zero length leaves attribute.Name unset and attrName as it
                        // was.
                        length = getLength(currentTag);

                        if (length > 0)
                        {
                            attrName = readStringBytes(stream, length);
                            attribute.Name = attrName;
                        }
                    }
                    // This is the value length. Several cases below ignore it and read the fixed
                    // size of their syntax instead.
                    stringSize = getLength(currentTag);

                    switch (currentTag)
                    {
                        case SyntaxValue.UNSUPPORTED:
                        case SyntaxValue.DEFAULT:
                        case SyntaxValue.UNKNOWN:
                        case SyntaxValue.NO_VALUE:
                        case SyntaxValue.NOT_SETTABLE:
                        case SyntaxValue.DELETE_ATTRIBUTE:
                        case SyntaxValue.ADMIN_DEFINE:
                            //length will always be zero for these tags.
                            value = readStringBytes(stream, stringSize, attributeCharacterSet);
                            addAttributeValue(value, currentTag, valueCollection);
                            break;

                        // Read as a big-endian signed 32-bit integer and stored as decimal text,
                        // so 00 00 00 03 becomes "3".
                        case SyntaxValue.INTEGER:
                        case SyntaxValue.ENUM:
                            value = stream.ReadInt32().ToString();
                            addAttributeValue(value, currentTag, valueCollection);
                            break;

                        // Only 0 and 1 are accepted; any other byte raises IPPEncodingException
                        // with this tag.
                        case SyntaxValue.BOOLEAN:
                            switch (stream.ReadByte())
                            {
                                case 0x00:
                                    // FALSE
                                    value = "false";
                                    break;
                                case 0x01:
                                    // TRUE
                                    value = "true";
                                    break;
                                default:
                                    throw (new IPPEncodingException(currentTag));
                            }
                            addAttributeValue(value, currentTag, valueCollection);
                            break;

                        // Stored as tag, lower, upper: two values are appended, and only the first
                        // is preceded by the tag.
                        case SyntaxValue.RANGE_OF_INTEGER:
                            value = stream.ReadInt32().ToString();
                            addAttributeValue(value, currentTag, valueCollection);
                            value = stream.ReadInt32().ToString();
                            addAttributeValue(value, valueCollection);
                            break;

                        // Collection markers and member names are appended without a tag. With a
                        // zero length, readStringBytes gives null.
                        case SyntaxValue.BEG_COLLECTION:
                            value = readStringBytes(stream, stringSize);
                            addAttributeValue(value, valueCollection);
                            break;

                        // The member name replaces attrName. The call ends after this case, so the
                        // member's value is decoded by the next call.
                        case SyntaxValue.MEMBER_ATTR_NAME:
                            value = readStringBytes(stream, stringSize);
                            addAttributeValue(value, valueCollection);
                            attrName = value;
                            break;

                        case SyntaxValue.END_COLLECTION:
                            value = readStringBytes(stream, stringSize);
                            addAttributeValue(value, valueCollection);
                            break;

                        case SyntaxValue.OCTET_STRING:
                        case SyntaxValue.KEYWORD:
                        case SyntaxValue.URI:
                        case SyntaxValue.URI_SCHEME:
                        case SyntaxValue.CHAR_SET:
                        case SyntaxValue.NATURAL_LANGUAGE:
                        case SyntaxValue.MIME_MEDIA_TYPE:
                            value = readStringBytes(stream, stringSize);

                            // length is the name length read in this call, so these checks apply
                            // only when an attribute name was read. The charset is mapped through
                            // CharacterSetAliases before it is used as an encoding name.
                            if (length != 0 && attrName.CompareTo("attributes-charset") == 0)
                            {
                                attributeCharacterSet = CharacterSetAliases.getName(value);
                            }
                            if (length != 0 && attrName.CompareTo("attributes-natural-language") == 0)
                            {
                                attributeNaturalLanguage = value;
                            }
                            addAttributeValue(value, currentTag, valueCollection);
                            break;

                        case SyntaxValue.DATE_TIME:
                            // A dateTime yields the tag and ten strings: year, month, day, hour,
                            // minutes, seconds, deci-seconds, UTC direction, and UTC hours and
                            // minutes.
                            if (stringSize != DATE_TIME_SIZE)
                            {
                                throw (new IPPEncodingException(currentTag));
                            }

                            value = ((short)stream.ReadInt16()).ToString();
                            addAttributeValue(value, currentTag, valueCollection);
                            value = ((byte)stream.ReadByte()).ToString();
                            addAttributeValue(value, valueCollection);
                            value = ((byte)stream.ReadByte()).ToString();
                            addAttributeValue(value, valueCollection);
                            value = ((byte)stream.ReadByte()).ToString();
                            addAttributeValue(value, valueCollection);
                            value = ((byte)stream.ReadByte()).ToString();
                            addAttributeValue(value, valueCollection);
                            value = ((byte)stream.ReadByte()).ToString();
                            addAttributeValue(value, valueCollection);
                            value = ((byte)stream.ReadByte()).ToString();
                            addAttributeValue(value, valueCollection);
                            value = stream.ReadByte() == MINUS_CHAR ? "-" : "+";
                            addAttributeValue(value, valueCollection);
                            value = ((byte)stream.ReadByte()).ToString();
                            addAttributeValue(value, valueCollection);
                            value = ((byte)stream.ReadByte()).ToString();
                            addAttributeValue(value, valueCollection);
                            break;

                        case SyntaxValue.TEXT_WITHOUT_LANGUAGE:
                        case SyntaxValue.NAME_WITHOUT_LANGUAGE:
                            value = readStringBytes(stream, stringSize, attributeCharacterSet);
                            addAttributeValue(value, currentTag, valueCollection);
                            break;

                        // The value holds its own language and text, each with a 16-bit length, so
                        // the outer stringSize is not used for reading. Results go in as tag,
                        // language, text.
                        case SyntaxValue.TEXT_WITH_LANGUAGE:
                        case SyntaxValue.NAME_WITH_LANGUAGE:
                            short memberLength = getLength(currentTag);
                            string lang = readStringBytes(stream, memberLength);
                            short memberStringSize = getLength(currentTag);
                            string txt = readStringBytes(stream, memberStringSize, attributeCharacterSet);
                            addAttributeValue(lang, currentTag, valueCollection);
                            addAttributeValue(txt, valueCollection);
                            break;

                        // Two 32-bit numbers and a one-byte unit, 4 + 4 + 1 = 9 bytes, are
                        // appended as the tag followed by three strings.
                        case SyntaxValue.RESOLUTION:
                            value = ((int)stream.ReadInt32()).ToString();
                            addAttributeValue(value, currentTag, valueCollection);
                            value = ((int)stream.ReadInt32()).ToString();
                            addAttributeValue(value, valueCollection);
                            value = ((byte)stream.ReadByte()).ToString();
                            addAttributeValue(value, valueCollection);
                            break;

                        // An unrecognised tag stops decoding with IPPEncodingException, and
                        // nothing read so far reaches attribute.Value.
                        default:
                            throw (new IPPEncodingException(currentTag));
                    }

                    // The value decoded right after a memberAttrName, in this call or an earlier
                    // one, takes that member's name.
                    if (SyntaxValue.MEMBER_ATTR_NAME == previousTag)
                    {
                        attribute.Name = attrName;
                    }

                    previousTag = currentTag;

                    attribute.setTag(currentTag);

                    // Returns right after a member name and skips the set-of look-ahead, so a
                    // member name and its value come back as separate attributes.
                    if (SyntaxValue.MEMBER_ATTR_NAME == currentTag)
                    {
                        attribute.Value = valueCollection;
                        break;
                    }
                }
                catch (System.IO.EndOfStreamException)
                {
                    // Running out of data mid-attribute ends the loop. Values read before that
                    // point stay in valueCollection and are stored below once isSetOf also hits
                    // the end.
                    streamEOF = true;
                    attribute.EndOfStream = true;
                }

                try
                {
                    // Peeks at the next tag. For an additional value of this attribute it returns
                    // true with the tag and name length consumed; otherwise the stream is rewound
                    // and the loop ends.
                    setOf = isSetOf(data, attribute);
                }
                catch (System.IO.EndOfStreamException)
                {
                    streamEOF = true;
                    setOf = false;
                    attribute.EndOfStream = true;
                }

                if (!setOf)
                {
                    attribute.Value = valueCollection;
                    break;
                }

                attribute.SetOfFlag = setOf;
                // Picks up the tag isSetOf just stored. attribute.Value is not yet assigned, so
                // getTag returns that field and the next pass decodes by the new value's tag. For
                // a set of two keywords the collection ends as [68, a, 68, b].
                currentTag = attribute.getTag();
            }
        }

		/// <summary>
		/// The tagged form is used for the first part of each value, so readers can find the syntax
		/// of the strings that follow.
		/// </summary>
		private void addAttributeValue(string value, byte currentTag, ArrayList attrVal)
		{
			attrVal.Add(currentTag);
			attrVal.Add(value);
		}

		private void addAttributeValue(string value, ArrayList attrVal)
		{
			attrVal.Add(value);
		}


		/// <summary>
		/// Convert the syntax to string
		/// </summary>
		public static string mapSyntaxValue(byte syntaxValue)
		{
            // Gives an uppercase name for a tag, so 68 gives "KEYWORD". Tags without a case,
            // including NOT_SETTABLE, DELETE_ATTRIBUTE and ADMIN_DEFINE, give "ERROR_UNKNOWN".
            string syntaxValueStr = string.Empty;

			switch (syntaxValue)
			{
                case SyntaxValue.UNSUPPORTED:
                    syntaxValueStr = "UNSUPPORTED";
					break;
                case SyntaxValue.DEFAULT:
                    syntaxValueStr = "DEFAULT";
					break;
                case SyntaxValue.UNKNOWN:
                    syntaxValueStr = "UNKNOWN";
					break;
                case SyntaxValue.NO_VALUE:
                    syntaxValueStr = "NO_VALUE";
					break;
                case SyntaxValue.INTEGER:
                    syntaxValueStr = "INTEGER";
					break;
                case SyntaxValue.BOOLEAN:
                    syntaxValueStr = "BOOLEAN";
					break;
                case SyntaxValue.ENUM:
                    syntaxValueStr = "ENUM";
					break;
                case SyntaxValue.OCTET_STRING:
                    syntaxValueStr = "OCTET_STRING";
					break;
                case SyntaxValue.DATE_TIME:
                    syntaxValueStr = "DATE_TIME";
					break;
                case SyntaxValue.RESOLUTION:
                    syntaxValueStr = "RESOLUTION";
					break;
                case SyntaxValue.RANGE_OF_INTEGER:
                    syntaxValueStr = "RANGE_OF_INTEGER";
					break;
                case SyntaxValue.BEG_COLLECTION:
                    syntaxValueStr = "BEG_COLLECTION";
					break;
                case SyntaxValue.TEXT_WITH_LANGUAGE:
                    syntaxValueStr = "TEXT_WITH_LANGUAGE";
					break;
                case SyntaxValue.NAME_WITH_LANGUAGE:
                    syntaxValueStr = "NAME_WITH_LANGUAGE";
					break;
                case SyntaxValue.END_COLLECTION:
                    syntaxValueStr = "END_COLLECTION";
					break;
                case SyntaxValue.TEXT_WITHOUT_LANGUAGE:
                    syntaxValueStr = "TEXT_WITHOUT_LANGUAGE";
					break;
                case SyntaxValue.NAME_WITHOUT_LANGUAGE:
                    syntaxValueStr = "NAME_WITHOUT_LANGUAGE";
					break;
                case SyntaxValue.NATURAL_LANGUAGE:
                    syntaxValueStr = "NATURAL_LANGUAGE";
					break;
                case SyntaxValue.CHAR_SET:
                    syntaxValueStr = "CHAR_SET";
					break;
                case SyntaxValue.MIME_MEDIA_TYPE:
                    syntaxValueStr = "MIME_MEDIA_TYPE";
					break;
                case SyntaxValue.KEYWORD:
                    syntaxValueStr = "KEYWORD";
					break;
                case SyntaxValue.URI:
                    syntaxValueStr = "URI";
					break;
                case SyntaxValue.URI_SCHEME:
                    syntaxValueStr = "URI_SCHEME";
					break;
                case SyntaxValue.MEMBER_ATTR_NAME:
                    syntaxValueStr = "MEMBER_ATTR_NAME";
					break;
				default:
                    syntaxValueStr = "ERROR_UNKNOWN";
					break;
			}
			return syntaxValueStr;
		}

		// Read a stream length bytes of data and return them as a newly-allocated UTF-8 string.
		private string readStringBytes(DataInputStream dis, int stringSize)
		{
			// A zero size returns null without reading. A read that returns no bytes is treated as
			// end of data. The bytes are decoded as UTF-8 regardless of the attribute charset.
			string str = null;

			if (stringSize != 0)
			{
				int len = stringSize;
				byte[] buffer = new byte[len];
				int bytesRead = dis.Read(buffer, 0, buffer.Length);
				if(bytesRead == 0)
				{
					//As we reached the end of stream
					throw new EndOfStreamException();
				}
                str = Encoding.UTF8.GetString(buffer);
			}
			return str;
		}

		// Read a stream length bytes of data and return them as a newly-allocated string
		private string readStringBytes(DataInputStream dis, int stringSize, string encoding)
		{
			// There is no zero-size shortcut, so the result is never null. The encoding name goes
			// through Encoding.GetEncoding, which throws for names it does not recognise.
			int len = stringSize;
			byte[] buffer = new byte[len];
			dis.Read(buffer, 0, buffer.Length);
			Encoding enc;
			enc = System.Text.Encoding.GetEncoding(encoding);
			string str = enc.GetString(buffer);

			return str;
		}

		private static bool isGroupTag(byte tag)
		{
			// The three DelimiterTag values 0x03, 0x04 and 0x05 all fall in this range, and every
			// value tag in SyntaxValue is 0x10 or above.
			return (tag <= 0x0F);
		}

		private static bool isEndGroupTag(byte tag)
		{
			return tag == DelimiterTag.IPP_DELIMITER_TAG_END_OF_ATTRIBUTES;
		}

		// Indicates if the attribute is Single Valued or part of setOf, returns true if SetOf, false if single valued.
		// Also sets the tag for the attribute in case of SetOF.
		private bool isSetOf(MemoryStream inputStream, AuxAttributeValue attribute)
		{
			bool inSetOf;
			// Saved so that a look-ahead which finds no additional value can be undone.
			long currentStreamPosition = inputStream.Position;
			byte lookupTag = getTag();
			int length = 0;
			try
			{
				// EndOfStreamException derives from IOException, so running out of data while
				// reading this length is caught here and leaves length at 0.
				length = getLength(lookupTag);
			}
			catch (IOException)
			{
				if (isEndGroupTag(lookupTag))
				{
					inSetOf = false;
					attribute.IsMixed = false;
				}
			}
			// length must be zero and tag must be not be group tag, nor
			// begCollection nor endCollection nor memberAttrName
			if (length == 0 &&
				!isGroupTag(lookupTag) &&
				lookupTag != SyntaxValue.BEG_COLLECTION &&
				lookupTag != SyntaxValue.END_COLLECTION &&
				lookupTag != SyntaxValue.MEMBER_ATTR_NAME)
			{
				// A differing tag, such as an integer after a keyword in the same attribute, marks
				// the attribute as mixed before the new tag replaces the old one.
				if (attribute.getTag() != lookupTag)
				{
					attribute.IsMixed = true;
				}
				inSetOf = true;
				//set the syntax tag for this value in case of SetOf attribute
				attribute.setTag(lookupTag);
			}
			else
			{
				// Rewinds past the tag and length just read, so the next decodeAttribute call
				// starts at this attribute.
				inputStream.Position = currentStreamPosition;
				inSetOf = false;
			}
			return inSetOf;
		}

		private byte getTag() 
		{
			try
			{
				// Rethrown with a message so the end of data is recognisable. Callers catch
				// EndOfStreamException to finish decoding.
				return stream.ReadByte();
			}
			catch (System.IO.EndOfStreamException)
			{
				throw new System.IO.EndOfStreamException("End of IPP Response found");
			}
		}

		private short getLength(byte currentTag)
		{
			// Read as signed, so a length field above 32767 appears negative (0x80 0x00 gives
			// -32768) and is rejected with IPPEncodingException carrying the tag.
			short length = stream.ReadInt16();
			if (length < 0)
			{
				throw new IPPEncodingException(currentTag); 
			}

			return length;
		}
	}
}
