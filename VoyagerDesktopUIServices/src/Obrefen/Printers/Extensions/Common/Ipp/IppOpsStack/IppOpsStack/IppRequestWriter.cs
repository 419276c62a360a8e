using System;
using System.IO;
using System.Text;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack
{
    /// <summary>
    /// IppRequestWriter
    /// </summary>
    public class IppRequestWriter : DelimiterTag
    {
      
        /// <summary>
        /// Initial capacity only; the MemoryStream grows as attributes are written, so larger
        /// requests need no change here.
        /// </summary>
        private const int STARTING_SIZE = 256;

        private MemoryStream output_stream;
        private DataOutputStream byteStream;

        /// <summary>
        /// Every constructor overwrites both version fields from the session before writing, so
        /// these initial values never reach the stream.
        /// </summary>
        private byte MAJOR_IPP_VERSION = 1;

        private byte minor_ipp_version = MINOR_VERSION_1;

        private static readonly string US_ASCII = "us-ascii";

        /// <summary>
        /// constructor taking the operation as an argument, writes the request header using the session's IPP version
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="httpCommnSession"></param>
        public IppRequestWriter(short operation, HttpCommunication httpCommnSession)
        {
            // The header order must stay major version, minor version, operation, request ID. This
            // is the same layout IppResponseReader expects back at offsets 0, 1, 2 and 4.
            MAJOR_IPP_VERSION = httpCommnSession.IPPMajorVersion;
            minor_ipp_version = httpCommnSession.IPPMinorVersion;
            // The operation is recorded on the shared session as a side effect, so a second writer
            // built on the same session overwrites it.
            httpCommnSession.Operation = operation;
            output_stream = new MemoryStream(STARTING_SIZE);

            byteStream = new DataOutputStream(output_stream);
            byteStream.Write(MAJOR_IPP_VERSION);
            byteStream.Write(minor_ipp_version);
            byteStream.Write(operation);
            byteStream.Write(HttpCommunication.getNextRequestID());
        }

        /// <summary>
        /// Writer Constructor taking Job URI
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="httpCommnSession"></param>
        /// <param name="jobURI"></param>
        public IppRequestWriter(short operation, HttpCommunication httpCommnSession, Uri jobURI)
            : this(operation, httpCommnSession)
        {
            // The job URI is stored on the session only after the header has been written.
            httpCommnSession.JobURI = jobURI;
        }

		/// <summary>
		/// constructor taking the operation and a minor version as arguments, writes the request header using the session's IPP version
		/// </summary>
		/// <param name="operation"></param>
		/// <param name="httpCommunicationSession"></param>
		/// <param name="minorVersion"></param>
		public IppRequestWriter(short operation, HttpCommunication httpCommunicationSession, byte minorVersion)
        {
            MAJOR_IPP_VERSION = httpCommunicationSession.IPPMajorVersion;
            minor_ipp_version = httpCommunicationSession.IPPMinorVersion;
            httpCommunicationSession.Operation = operation;
            output_stream = new MemoryStream(STARTING_SIZE);

            byteStream = new DataOutputStream(output_stream);
            byteStream.Write(MAJOR_IPP_VERSION);
            byteStream.Write(minor_ipp_version);
            byteStream.Write(operation);
            byteStream.Write(HttpCommunication.getNextRequestID());
        }

        /// <summary>
        /// Writer Constructor taking Job URI and minor version
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="httpCommnSession"></param>
        /// <param name="jobURI"></param>
        /// <param name="minorVersion"></param>
        public IppRequestWriter(short operation, HttpCommunication httpCommnSession, Uri jobURI, byte minorVersion)
            : this(operation, httpCommnSession, minorVersion)
        {
            httpCommnSession.JobURI = jobURI;
        }

        /// <summary>
        /// setGroup sets the configuration group 
        /// </summary>
        /// <param name="group">group to be assigned</param>
        public void setGroup(byte group)
        {
            // A group tag opens an attribute group; attributes written afterwards belong to it
            // until the next group tag or terminateRequest.
            byteStream.Write(group);
        }

		/// <summary>
		/// Set the attribute tag into the stream and Attribute Name Length and the String.
		/// </summary>
		/// <param name="name"> attribute name </param>
		/// <param name="tag"> byte tag </param>
		public void setAttributeID(String name, byte tag)
        { 
            // Layout is tag byte, two-byte name length, then name bytes. An empty name writes
            // length 0 and nothing else, which marks another value of the previous attribute.
            // DecodeAttributeValue.isSetOf reads it back by the same rule.
            byteStream.Write(tag);

			using (MemoryStream nameStream = new MemoryStream())
			{
				// The length prefix is the encoded byte count, not the string length.
				byte[] nameBytes = (Encoding.GetEncoding(US_ASCII)).GetBytes(name);
				nameStream.Write(nameBytes, 0, nameBytes.Length);
				// short.Parse throws OverflowException once the name exceeds 32767 bytes.
				short length = short.Parse(nameBytes.Length.ToString());
				byteStream.Write(length);

				if (length > 0)
				{
					byteStream.Write(nameStream.ToArray());
				}
			}         
        }

        /// <summary>
        /// Set the attribute value (syntax) into the output byte stream and writes the attribute value into the output stream.
        /// </summary>
        /// <param name="value">iIppValueWriter interface</param>
        public void setAttributeValue(iIppValueWriter value)
        {
            // Writes a two-byte length, then the bytes. An empty value writes only a zero length,
            // as the out-of-band tags such as NO_VALUE need.
            byte[] valueByte = value.getValue();
            byteStream.Write(short.Parse(valueByte.Length.ToString()));

            if (valueByte.Length != 0)
            {
                byteStream.Write(valueByte, 0, valueByte.Length);
            }
        }

        /// <summary>
        /// Set the attribute value for the text of the document only
        /// </summary>
        /// <param name="value"></param>
        public void setTextAttributeValues(iIppValueWriter value)
        {
           
            // Writes the raw bytes only, with no length prefix; any framing must already be in the
            // value.
            byte[] valueByte = value.getValue();
            byteStream.Write(valueByte ,0 , valueByte.Length);
        }

        /// <summary>
        /// The IPP message is terminated with the "end-of-attributes-tag" tag.
        /// </summary>
        public void terminateRequest()
        { 
            // Must be the last write, since anything written after it falls outside the attribute
            // section. Flush so buffered bytes reach output_stream before getRequest.
            byteStream.Write(IPP_DELIMITER_TAG_END_OF_ATTRIBUTES);
            byteStream.Flush();
        }

        /// <summary>
        /// Getting whole Request
        /// </summary>
        public byte[] getRequest()
        {
            // Returns a copy of everything written so far; call after terminateRequest for a
            // complete message.
            return output_stream.ToArray();
        }
    }
}
