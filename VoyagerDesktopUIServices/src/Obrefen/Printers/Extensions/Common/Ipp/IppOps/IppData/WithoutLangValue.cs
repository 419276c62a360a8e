using System;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    // this class is responsible for containing Text or Name strings

    public class WithoutLangValue : iWithoutLangValue
    {

        // variables
        private string value;
        /// <summary>
        /// Holds a text or name string with its charset; none of the three fields can be set to
        /// null through the constructor or the setters.
        /// </summary>
        private IppSyntax ippSyntax;
        private string charSet;


        // constructor utf-8
        public WithoutLangValue(IppSyntax ippSyntax, string value)
            : this(ippSyntax, value, "utf-8")
        {

        }

        // constructor specific char set
        public WithoutLangValue(IppSyntax ippSyntax, string value, string charSet)
        {

            // ippSyntax is checked against null as well, which only has an effect if IppSyntax is
            // a reference type.
            if ((ippSyntax == null) || (value == null) || (charSet == null))
                throw new ArgumentNullException("E101 - Constructor input parameter is a null String ");

            this.value = value;
            this.ippSyntax = ippSyntax;
            this.charSet = charSet;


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
                if (value == null)
                    throw new ArgumentNullException("E101 - Constructor input parameter is a null String ");

                this.value = value;
            }
        }


        // get/set char set for specialty character behavior (outside ascii-latin)
        public string CharSet
        {
            get
            {
                return charSet;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException("E101 - Constructor input parameter is a null String ");

                charSet = value;

            }

        }

        // copy (deep) the value element object
        public iValueElement copy()
        {
            // Clones the runtime type, so a subclass keeps its extra state such as the language.
            return (iValueElement)MemberwiseClone();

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
