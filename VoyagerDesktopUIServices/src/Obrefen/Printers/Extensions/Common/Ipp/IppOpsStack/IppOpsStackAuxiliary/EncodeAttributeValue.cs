/*
 * Encodes single IPP attribute values into bytes. Each write method appends to one MemoryStream,
 * mostly through the DataOutputStream wrapper. getValue returns what was written since its last
 * call and empties the stream, so one instance can encode value after value. Strings use the
 * charset given to the constructor, utf-8 by default, while language tags and ASCII text always
 * use us-ascii.
 */
using System;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStack;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStackAuxiliary
{
    public class EncodeAttributeValue : IppOpsStack.iIppValueWriter
    {
        /// <summary>
        /// Charset for language tags and writeAsciiText, whatever charSetSetting holds.
        /// </summary>
        private static readonly String US_ASCII = "us-ascii";
        
        /// <summary>
        /// Holds all encoded bytes; writeAsciiText and writeTextWithoutLanguage write here
        /// directly, the other methods write through byteStream.
        /// </summary>
        private MemoryStream output_stream = null;
        private DataOutputStream byteStream = null;
        /// <summary>
        /// Default empty constructor.
        /// Char set encoding type is default (Encoding.UTF8)
        /// </summary>
        public EncodeAttributeValue()
        {
            output_stream = new MemoryStream(32);
            byteStream = new DataOutputStream(output_stream);
            charSetSetting = "utf-8";
        }
        public EncodeAttributeValue( String csharpCharSet )
        {
            output_stream = new MemoryStream( 32 );
            byteStream = new DataOutputStream( output_stream );
            charSetSetting = csharpCharSet;
        }

        /// <summary>
        /// Looked up by name with Encoding.GetEncoding on every string write; an unknown name
        /// throws ArgumentException there.
        /// </summary>
        private readonly string charSetSetting;

        public void writeBoolean( bool value )
        {
            // One byte per boolean: 1 for true, 0 for false.
            if ( value ) byteStream.Write( (byte) 1 );
            else byteStream.Write( (byte) 0 );
        }

        public void writeInteger( int value )
        {
            byteStream.Write( value );
        }

        public void writeEnumerated( int value )
        {
            byteStream.Write( value );
        }

        public void writeRangeOfInteger( int lo_value, int hi_value )
        {
            byteStream.Write( lo_value );
            byteStream.Write( hi_value );
        }

        public void writeOctetString( String  value )
        {
			// No length prefix is written, only the encoded bytes.
			Byte[] b = System.Text.Encoding.GetEncoding( charSetSetting ).GetBytes( value );
            byteStream.Write(b);
        }

	    public void writeDateTime( byte[] value )
         {
             byteStream.Write( value, 0, value.Length );
        }

	    public void writeAsciiText( String value )
        {
            output_stream.Flush();

            byte[] b = System.Text.Encoding.GetEncoding(US_ASCII).GetBytes(value);
            
            output_stream.Write( b, 0, b.Length);
        }

        [Obsolete("Use 'void writeTextWithoutLanguage(String value)'")]
        public void writeTextWithoutLanguage(String value, string charSet)   
        {
			// The charSet argument is not read; bytes come from charSetSetting, as in the
			// one-argument overload.
			byteStream.Flush();

            byte[] b = System.Text.Encoding.GetEncoding(charSetSetting).GetBytes(value);
            output_stream.Write( b, 0, b.Length);
        }

        public void writeTextWithoutLanguage(String value)   
        {
			// Flushing byteStream first keeps anything it still holds ahead of the bytes written
			// straight to output_stream.
			byteStream.Flush();

			byte[] b = System.Text.Encoding.GetEncoding(charSetSetting).GetBytes(value);
            output_stream.Write( b, 0, b.Length);
        }

        /// <summary>
        /// Writes lang length, lang bytes, value length, value bytes; lang "en" with utf-8 value
        /// "abc" gives 2, en, 3, abc.
        /// </summary>
        public void writeWithLanguage( String value, String lang )
        {
            MemoryStream tmpLangBuffer = new MemoryStream();
            short encodedLangSize = computeEncodedSize( lang, US_ASCII, tmpLangBuffer );
            MemoryStream tmpValueBuffer = new MemoryStream();
            short encodedValueSize = computeEncodedSize( value, charSetSetting, tmpValueBuffer );

            byteStream.Write( encodedLangSize );
            byteStream.Write( tmpLangBuffer.ToArray() );
            byteStream.Write( encodedValueSize);
            byteStream.Write( tmpValueBuffer.ToArray() );

            tmpLangBuffer.Close();tmpLangBuffer.Dispose();GC.SuppressFinalize(tmpLangBuffer);
            tmpValueBuffer.Close();tmpValueBuffer.Dispose();GC.SuppressFinalize(tmpLangBuffer);
        }

        public void writeTextWithLanguage( String value, String lang )
        {
            MemoryStream tmpLangBuffer = new MemoryStream();
            short encodedLangSize = computeEncodedSize( lang, US_ASCII, tmpLangBuffer );
            MemoryStream tmpValueBuffer = new MemoryStream();
            short encodedValueSize = computeEncodedSize( value, charSetSetting, tmpValueBuffer );

            // The total prefix is both encoded sizes plus 4: for "en" and "abc", 3 + 2 + 4 = 9; a
            // sum above 32767 makes short.Parse throw OverflowException.
            byteStream.Write( short.Parse( ( encodedValueSize + encodedLangSize + 4 ).ToString() ) );
            byteStream.Write( encodedLangSize );
            byteStream.Write( tmpLangBuffer.ToArray() );
            byteStream.Write( encodedValueSize );
            byteStream.Write( tmpValueBuffer.ToArray() );
            
            tmpLangBuffer.Close();tmpLangBuffer.Dispose();GC.SuppressFinalize(tmpLangBuffer);
            tmpValueBuffer.Close();tmpValueBuffer.Dispose();GC.SuppressFinalize(tmpValueBuffer);
        }

        /// <summary>
        /// Cross-feed and feed as ints, then the unit as one byte.
        /// </summary>
        public void writeResolution( int xfeed, int feed, byte unit )
        {
            byteStream.Write( xfeed );
            byteStream.Write( feed );
            byteStream.Write( unit );
        }

        /// <summary>
        /// Returns a copy of the bytes written since the last call, then zeroes the stream's
        /// internal buffer and resets position and length so the next value starts empty.
        /// </summary>
        public  byte[] getValue()
        {
            byteStream.Flush();
            byte[] answer = output_stream.ToArray();
            byte[] buffer = output_stream.GetBuffer();
            Array.Clear(buffer, 0, buffer.Length);
            output_stream.Position = 0;
            output_stream.SetLength(0);
            return answer;
        }
        
        /// <summary>
        /// This method takes a string value and a char set and computes the length of the encoded string and    
        /// writes the encoded string onto a tmp mem buffer
        /// </summary>
        private short computeEncodedSize( String str, String csharpCharSet, MemoryStream tmpBuffer )
        {
            // Returns the encoded byte count, not the character count; above 32767 bytes
            // short.Parse throws OverflowException.
            byte[] b = System.Text.Encoding.GetEncoding(csharpCharSet).GetBytes(str);
            tmpBuffer.Write( b, 0, b.Length );
            return short.Parse( ( b.Length ).ToString() );
        }

    }
}
