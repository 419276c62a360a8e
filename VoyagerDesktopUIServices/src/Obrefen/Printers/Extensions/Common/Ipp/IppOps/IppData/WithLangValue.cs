using System;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    /// <summary>
    /// Adds a natural language to a text or name value; the inherited copy() keeps the language.
    /// </summary>
    public class WithLangValue : WithoutLangValue, iWithLangValue
    {

        // variables
        private string naturalLanguage;


        // constructor
        // @param       ippSyntax       IppSyntax
        // @param       value
        // Assume a default of English - US for the natural language
        public WithLangValue(IppSyntax ippSyntax, string value)
            : base(ippSyntax, value)
        {
            // Without a language argument, "en-us" is used as the default.
            naturalLanguage = "en-us";

        }

        public WithLangValue(IppSyntax ippSyntax, string value,
                             string naturalLanguage)
            : base(ippSyntax, value)
        {
            if (naturalLanguage == null)
                throw new ArgumentNullException("E101 - Constructor input parameter is a null String ");

            this.naturalLanguage = naturalLanguage;

        }

        // get/set 
        // @returns natural language
        public string NaturalLanguage
        {
            get
            {
                return naturalLanguage;
            }

            set
            {
                // This check tests the current field rather than the incoming value, so a null
                // value can be stored through this setter.
                if (naturalLanguage == null)
                    throw new ArgumentNullException("E101 - Constructor input parameter is a null String ");

                naturalLanguage = value;

            }
        }

        // to string
        // @return string value representing the object
        public override string ToString()
        {
            // Uses two spaces before "Language", e.g. "hello  Language = en-us".
            return (getStringValue() + "  Language = " + naturalLanguage);
        }



    }
}
