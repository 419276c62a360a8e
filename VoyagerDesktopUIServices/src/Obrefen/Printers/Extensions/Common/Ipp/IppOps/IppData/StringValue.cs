using System;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    /// <summary>
    /// Holds a string under a syntax chosen by the caller; the syntax itself is not checked.
    /// </summary>
    public class StringValue : iStringValue
    {

        // variables
        private string value;
        private IppSyntax ippSyntax;


        // constructor
        public StringValue(IppSyntax ippSyntax, string value)
        {
            // Rejects null on construction only; the Value setter below still accepts null.
            if (value == null)
                throw new ArgumentNullException("E101 - Constructor input parameter is a null String ");

            this.ippSyntax = ippSyntax;
            this.value = value;

        }

        // get/set value
        // @returns value set
        public string Value
        {
            get
            {
                return value;
            }

            set
            {
                this.value = value;
            }

        }


        // copy (deep) the value element object
        public iValueElement copy()
        {
            // Goes through the constructor, so copying a value that was later set to null throws
            // ArgumentNullException.
            return new StringValue(ippSyntax, value);

        }

        // get the declared type of the value element : IppSyntax
        public IppSyntax Syntax
        {
            get
            {
                return ippSyntax;
            }
        }

        // get string value
        // @returns value as string
        public string getStringValue()
        {
            return value;
        }
    }
}
