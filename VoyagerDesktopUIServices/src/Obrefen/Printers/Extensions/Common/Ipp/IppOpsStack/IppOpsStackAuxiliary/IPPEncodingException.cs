/*
 * An exception that carries one byte, a value tag, set by the constructor and read through
 * Value_Tag; base() is called with no message.
 */
using System;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStackAuxiliary
{
    public class IPPEncodingException : Exception
    {
        private Byte _value_Tag;

       
        public Byte Value_Tag
        {
            get { return _value_Tag; }
        }

        public IPPEncodingException(Byte b)
            : base()
        {
            _value_Tag = b;
        }

    }
}
