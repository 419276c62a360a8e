using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    /// <summary>
    /// A marker value whose meaning lies entirely in its syntax (e.g. UNKNOWN or NO_VALUE); it
    /// carries no data.
    /// </summary>
    public class OutOfBandValue : iOutOfBandValue
    {

        // variables
        private IppSyntax ippSyntax;



        // constructor
        public OutOfBandValue(IppSyntax ippSyntax)
        {
            // The syntax is not checked, so any IppSyntax is accepted here.
            this.ippSyntax = ippSyntax;
        }

        // get value to an empty string
        // out-of-band values have no value
        // @returns the empty string ""
        public string Value
        {
            get
            {
                return ("");
            }


        }

        // copy (deep) the value element object
        public iValueElement copy()
        {
            return new OutOfBandValue(ippSyntax);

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
        // out-of-band returns empty string ""
        public string getStringValue()
        {
            // Matches Value: both return an empty string.
            return "";
        }
    }
}
