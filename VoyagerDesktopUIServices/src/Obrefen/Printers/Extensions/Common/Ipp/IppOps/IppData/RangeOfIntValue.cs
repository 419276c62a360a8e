using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    /// <summary>
    /// Holds a minimum and a maximum; the constructor and setters do not enforce that min is less
    /// than or equal to max.
    /// </summary>
    public class RangeOfIntValue : iRangeOfIntValue
    {

        // variables
        private IppSyntax ippSyntax;
        private int minValue;
        private int maxValue;

        // constructor
        public RangeOfIntValue(int minValue, int maxValue)
        {
            ippSyntax = IppSyntax.RANGE_OF_INTEGER;
            this.minValue = minValue;
            this.maxValue = maxValue;
        }

        // get the declared type of the value element : IppSyntax
        public IppSyntax Syntax
        {
            get
            {
                return ippSyntax;
            }
        }

        // get/set min value of range
        // @returns minimum value
        public int MinValue
        {
            get
            {
                return minValue;
            }

            set
            {
                minValue = value;
            }
        }

        // get/set max value of range
        // @returns maximum value
        public int MaxValue
        {
            get
            {
                return maxValue;
            }

            set
            {
                maxValue = value;
            }
        }

        // get string value
        // @returns value as string
        public string getStringValue()
        {
            // Writes min and max separated by a comma and ends with a trailing space, e.g. 1 and
            // 100 give "1, 100 ".
            return (minValue.ToString() + ", " + maxValue.ToString() + " ");
        }


        // copy (deep) the value element object
        public iValueElement copy()
        {
            return new RangeOfIntValue(minValue, maxValue);

        }
    }
}
