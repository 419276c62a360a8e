using System;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    /// <summary>
    /// Used for both INTEGER and ENUM values; the syntax stays the same once the object is built.
    /// </summary>
    public class IntegerValue : iIntegerValue
    {

        // variables
        private int value;
        private IppSyntax ippSyntax;

        // constructor without syntax
        // sets default type to IppSyntax.INTEGER
        public IntegerValue(int value)
        {
            ippSyntax = IppSyntax.INTEGER;
            this.value = value;
        }

        // constructor with syntax
        public IntegerValue(IppSyntax ippSyntax, int value)
        {

            // Only INTEGER and ENUM are accepted, so copy() can safely reuse this constructor with
            // the stored syntax.
            if ((ippSyntax.equals(IppSyntax.INTEGER)) || (ippSyntax.equals(IppSyntax.ENUM)))
            {
                this.ippSyntax = ippSyntax;
                this.value = value;
            }

            else
                throw new ArgumentException("E102 - Not allowed IppSyntax type in Inteter Value constructor ");


        }

        // get the declared type of the value element : IppSyntax
        public IppSyntax Syntax
        {
            get
            {
                return ippSyntax;
            }
        }

        // get/set value
        // @returns value set
        public int Value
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

        // get string value
        // @returns value as string
        public string getStringValue()
        {
            return Convert.ToString(value);
        }

        // copy (deep) the value element object
        public iValueElement copy()
        {
            // The stored syntax is passed on so that an ENUM value stays ENUM in the copy.
            return new IntegerValue(ippSyntax, value);

        }
    }
}
