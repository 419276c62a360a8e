// Stand-in for a network printer's IPP service: the printer's own IPP message encoding and
// decoding (RFC 8010), kept apart from the client's so that each checks the other.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Stubs.IppPrinter
{
    /// <summary>
    /// Reads a request's header and operation attributes, and writes a response whose attribute
    /// groups come from the data file. A data file attribute is
    /// &lt;attribute name="..." syntax="keyword"&gt;value&lt;/attribute&gt;, or holds one &lt;value&gt;
    /// per value; a collection value holds its member attributes.
    /// </summary>
    internal static class IppMessage
    {
        internal const byte OPERATION_ATTRIBUTES_TAG = 0x01;
        internal const byte JOB_ATTRIBUTES_TAG = 0x02;
        internal const byte END_OF_ATTRIBUTES_TAG = 0x03;
        internal const byte PRINTER_ATTRIBUTES_TAG = 0x04;
        private const byte BEG_COLLECTION = 0x34;
        private const byte END_COLLECTION = 0x37;
        private const byte MEMBER_ATTR_NAME = 0x4A;

        private static readonly Dictionary<string, byte> syntaxTags = new Dictionary<string, byte>()
        {
            { "integer", 0x21 }, { "boolean", 0x22 }, { "enum", 0x23 }, { "octetString", 0x30 },
            { "dateTime", 0x31 }, { "collection", BEG_COLLECTION }, { "textWithoutLanguage", 0x41 },
            { "nameWithoutLanguage", 0x42 }, { "keyword", 0x44 }, { "uri", 0x45 }, { "charset", 0x47 },
            { "naturalLanguage", 0x48 }, { "mimeMediaType", 0x49 },
        };

        internal class Request
        {
            internal short OperationId;
            internal int RequestId;
            internal Dictionary<string, string> OperationAttributes = new Dictionary<string, string>();
        }

        /// <summary>
        /// Keeps the first value of each operation attribute, as text (an integer or enum value
        /// in decimal).
        /// </summary>
        internal static Request ReadRequest(byte[] message)
        {
            Request request = new Request();
            // The two version bytes ahead of the operation id are never read, so any version is
            // accepted; RFC 8011 has a printer answer a major version it doesn't support with
            // server-error-version-not-supported.
            request.OperationId = (short)((message[2] << 8) | message[3]);
            request.RequestId = (message[4] << 24) | (message[5] << 16) | (message[6] << 8) | message[7];
            int position = 8;
            byte group = 0;
            while (message[position] != END_OF_ATTRIBUTES_TAG)
            {
                byte tag = message[position++];
                if (tag < 0x10)
                {
                    group = tag;
                    continue;
                }
                string name = ReadString(message, ref position);
                int start = position + 2;
                string value = ReadString(message, ref position);
                // Only integer and enum values are decoded here, and every other value, boolean,
                // dateTime and octetString included, is taken as UTF-8 text, where a printer
                // decodes each value by its syntax.
                if (tag == syntaxTags["integer"] || tag == syntaxTags["enum"])
                {
                    value = ((message[start] << 24) | (message[start + 1] << 16) | (message[start + 2] << 8) | message[start + 3]).ToString();
                }
                // Only the first value of each attribute in the operation group is kept and every
                // other group is passed over, whereas a printer takes all values of an attribute
                // and reads the other groups too.
                if (group == OPERATION_ATTRIBUTES_TAG && name.Length > 0 && !request.OperationAttributes.ContainsKey(name))
                {
                    request.OperationAttributes.Add(name, value);
                }
            }
            return request;
        }

        internal static byte[] Response(short statusCode, int requestId, List<KeyValuePair<byte, XElement>> groups)
        {
            using (MemoryStream message = new MemoryStream())
            {
                message.WriteByte(1);
                message.WriteByte(1);
                WriteShort(message, statusCode);
                WriteInt(message, requestId);
                message.WriteByte(OPERATION_ATTRIBUTES_TAG);
                WriteValue(message, 0x47, "attributes-charset", Encoding.UTF8.GetBytes("utf-8"));
                WriteValue(message, 0x48, "attributes-natural-language", Encoding.UTF8.GetBytes("en-us"));
                foreach (KeyValuePair<byte, XElement> group in groups ?? new List<KeyValuePair<byte, XElement>>())
                {
                    message.WriteByte(group.Key);
                    foreach (XElement attribute in group.Value.Elements("attribute"))
                    {
                        WriteAttribute(message, attribute, (string)attribute.Attribute("name"));
                    }
                }
                message.WriteByte(END_OF_ATTRIBUTES_TAG);
                return message.ToArray();
            }
        }

        /// <summary>
        /// The first value carries the name, the others an empty one; a collection value is its
        /// members, each a member-name value then its own values, between begin and end tags.
        /// </summary>
        private static void WriteAttribute(Stream message, XElement attribute, string name)
        {
            string syntax = (string)attribute.Attribute("syntax");
            byte tag = syntaxTags[syntax];
            IEnumerable<XElement> values = attribute.Elements("value").Any() ? attribute.Elements("value") : new[] { attribute };
            foreach (XElement value in values)
            {
                if (tag == BEG_COLLECTION)
                {
                    WriteValue(message, BEG_COLLECTION, name, new byte[0]);
                    foreach (XElement member in value.Elements("attribute"))
                    {
                        WriteValue(message, MEMBER_ATTR_NAME, "", Encoding.UTF8.GetBytes((string)member.Attribute("name")));
                        WriteAttribute(message, member, "");
                    }
                    WriteValue(message, END_COLLECTION, "", new byte[0]);
                }
                else
                {
                    WriteValue(message, tag, name, Encode(syntax, value.Value));
                }
                name = "";
            }
        }

        private static byte[] Encode(string syntax, string text)
        {
            using (MemoryStream value = new MemoryStream())
            {
                switch (syntax)
                {
                    case "integer":
                    case "enum":
                        WriteInt(value, int.Parse(text));
                        break;
                    case "boolean":
                        value.WriteByte((byte)(text == "true" ? 1 : 0));
                        break;
                    case "dateTime":
                        DateTimeOffset time = DateTimeOffset.Parse(text);
                        WriteShort(value, (short)time.Year);
                        value.Write(new byte[] { (byte)time.Month, (byte)time.Day, (byte)time.Hour, (byte)time.Minute,
                                                 (byte)time.Second, (byte)(time.Millisecond / 100),
                                                 (byte)(time.Offset < TimeSpan.Zero ? '-' : '+'),
                                                 (byte)Math.Abs(time.Offset.Hours), (byte)Math.Abs(time.Offset.Minutes) }, 0, 9);
                        break;
                    default:
                        byte[] bytes = Encoding.UTF8.GetBytes(text);
                        value.Write(bytes, 0, bytes.Length);
                        break;
                }
                return value.ToArray();
            }
        }

        private static void WriteValue(Stream message, byte tag, string name, byte[] value)
        {
            byte[] nameBytes = Encoding.UTF8.GetBytes(name);
            message.WriteByte(tag);
            WriteShort(message, (short)nameBytes.Length);
            message.Write(nameBytes, 0, nameBytes.Length);
            WriteShort(message, (short)value.Length);
            message.Write(value, 0, value.Length);
        }

        private static string ReadString(byte[] message, ref int position)
        {
            int length = (message[position] << 8) | message[position + 1];
            string text = Encoding.UTF8.GetString(message, position + 2, length);
            position += 2 + length;
            return text;
        }

        private static void WriteShort(Stream stream, short value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        private static void WriteInt(Stream stream, int value)
        {
            WriteShort(stream, (short)(value >> 16));
            WriteShort(stream, (short)value);
        }
    }
}
