using System;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    /// <summary>
    /// Thrown by AttrPrimitivesIPP when an attribute is missing or a value is not of the asked
    /// kind. The error code tells which: 3 missing attribute, 1 wrong syntax, 4 null collection
    /// argument, -1 index out of bounds.
    /// </summary>
    public class AttrPrimitivesException : Exception
    {
        private int errorCode;

        public AttrPrimitivesException(string message, int errorCode)
            : base(message)
        {
            this.errorCode = errorCode;
        }

        public AttrPrimitivesException(string message, Exception cause, int errorCode)
            : base(message, cause)
        {
            this.errorCode = errorCode;
        }

        public int ErrorCode
        {
            get { return errorCode; }
        }
    }
}
