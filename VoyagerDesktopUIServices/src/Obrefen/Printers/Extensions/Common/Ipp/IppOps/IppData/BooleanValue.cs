namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    using System;

    using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

    /// <summary>
    /// Holds a single boolean value under the fixed BOOLEAN syntax; the syntax cannot be changed
    /// after construction.
    /// </summary>
    public class BooleanValue : iBooleanValue
    {

        // variables
        private bool value;
        private IppSyntax ippSyntax;

        // constructor
        public BooleanValue(bool value)
        {
            this.value = value;
            ippSyntax = IppSyntax.BOOLEAN;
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
        // @returns true or false
        public bool Value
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
            // Convert.ToString yields "True" or "False", so it is lowered to give "true" or
            // "false" regardless of the current culture.
            return Convert.ToString(value).ToLowerInvariant();
        }

        // copy (deep) the value element object
        public iValueElement copy()
        {
            // A new instance is returned, so changing Value on the copy leaves this one unchanged.
            return new BooleanValue(value);

        }
    }
}
