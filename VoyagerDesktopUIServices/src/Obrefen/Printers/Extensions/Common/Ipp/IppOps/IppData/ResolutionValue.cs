using System;
using Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppOps;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOps.IppData
{
    /// <summary>
    /// Holds two resolution figures and a units code; none of these values is checked against a
    /// valid range.
    /// </summary>
    public class ResolutionValue : iResolutionValue
    {

        // variables
        private IppSyntax ippSyntax;
        private int crossFeedDirection;
        private int feedDirection;
        /// <summary>
        /// units is a byte, so the text factory overload rejects any value outside 0 to 255 when
        /// Byte.Parse runs.
        /// </summary>
        private byte units;

        // constructor
        public ResolutionValue(int crossFeedDirection, int feedDirection, byte units)
        {

            ippSyntax = IppSyntax.RESOLUTION;
            this.crossFeedDirection = crossFeedDirection;
            this.feedDirection = feedDirection;
            this.units = units;

        }

        // get the declared type of the value element : IppSyntax
        public IppSyntax Syntax
        {
            get
            {
                return ippSyntax;
            }
        }

        // get the Cross Feed Direction value
        public int CrossFeedDirValue
        {
            get
            {
                return crossFeedDirection;
            }

            set
            {
                crossFeedDirection = value;
            }
        }


        // get the Feed Direction value
        public int FeedDirValue
        {
            get
            {
                return feedDirection;
            }

            set
            {
                feedDirection = value;
            }

        }

        // get the Units Type
        public byte UnitsValue
        {
            get
            {
                return units;
            }

            set
            {
                units = value;
            }
        }

        // get string value
        // @returns value as string
        public string getStringValue()
        {
            // Writes cross-feed, feed and units in that order and ends with a trailing space, e.g.
            // 600, 1200, 3 gives "600, 1200, 3 ".
            return (crossFeedDirection.ToString() + ", " + feedDirection.ToString() + ", " + units.ToString() + " ");
        }

        // copy (deep) the value element object
        public iValueElement copy()
        {
            return new ResolutionValue(crossFeedDirection, feedDirection, units);

        }






    }
}
