/*
 * Finds the width and height that a media size value stands for, trying three ways in turn.
 * TryGetSize first reads a size written at the end of the value's name. Next it derives an ISO or
 * JIS series size by halving that series' largest sheet. Last it looks up a few named sizes, in
 * inches, through Inches. Number turns the name's digit groups into a decimal, and when nothing
 * matches, both outputs are zero millimetres and the result is false.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using static ObbeNo.DataModelIdsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// The width and height of media size values. A value whose name ends in its size ("..._A4_210X297",
    /// "..._LETTER_8_5X11": '_' between whole and fraction, millimetres when the numbers are
    /// large, else inches) gives that size; the ISO A, B and C series and JIS B follow their
    /// standards; the North American sizes are listed.
    /// </summary>
    internal static class MediaSizes
    {
        /// <summary>
        /// The features that hold the job's output size, most specific first.
        /// </summary>
        public static readonly FeatureEnum[] JobLevelOutputSizeFeatures = { FeatureEnum.FEAT_MEDIA_SIZE, FeatureEnum.FEAT_MS_INTERNAL_PAPER_SIZE };

        /// <summary>
        /// For "_LETTER_8_5X11" the groups are "8", "5", "11" and "", so the width is 8.5 and the
        /// height 11. When a number has no '_', only group 2 or group 3 holds it.
        /// </summary>
        private static readonly Regex s_SizeInName = new Regex(@"(?:^|_)(?:(\d+)_)?(\d+)X(\d+)(?:_(\d+))?$");
        /// <summary>
        /// Group 1 is the standard, group 2 the series letter and group 3 the size index.
        /// </summary>
        private static readonly Regex s_IsoSize = new Regex(@"_(ISO|JIS)_([ABC])(\d+)$");

        public static bool TryGetSize(ValueEnum eValue, out Dimension oWidth, out Dimension oHeight)
        {
            string sName = eValue.ToString();
            Match oMatch = s_SizeInName.Match(sName);
            if (oMatch.Success)
            {
                double fpWidth = Number(oMatch.Groups[1].Value, oMatch.Groups[2].Value);
                double fpHeight = Number(oMatch.Groups[3].Value, oMatch.Groups[4].Value);
                // The larger side decides the units: 210X297 exceeds 30 and gives millimetres,
                // while 8.5 by 11 stays under it and gives inches.
                Dimension.UnitsEnum eUnits = Math.Max(fpWidth, fpHeight) > 30 ? Dimension.UnitsEnum.Millimeters : Dimension.UnitsEnum.Inches;
                oWidth = new Dimension(fpWidth, eUnits);
                oHeight = new Dimension(fpHeight, eUnits);
                return true;
            }
            oMatch = s_IsoSize.Match(sName);
            if (oMatch.Success)
            {
                double fpShort;
                double fpLong;
                switch (oMatch.Groups[1].Value + oMatch.Groups[2].Value)
                {
                    case "ISOA": fpShort = 841; fpLong = 1189; break;
                    case "ISOB": fpShort = 1000; fpLong = 1414; break;
                    case "ISOC": fpShort = 917; fpLong = 1297; break;
                    case "JISB": fpShort = 1030; fpLong = 1456; break;
                    // JIS A and JIS C also match the pattern but start at zero, so the halving
                    // keeps zero and the method returns false.
                    default: fpShort = fpLong = 0; break;
                }
                // Each step halves the long side, rounding down, and makes the old short side the
                // new long one. For A4, 841X1189 becomes 594X841, then 420X594, then 297X420, then
                // 210X297.
                for (int i = int.Parse(oMatch.Groups[3].Value, CultureInfo.InvariantCulture); i > 0; i--)
                {
                    double fpHalf = Math.Floor(fpLong / 2);
                    fpLong = fpShort;
                    fpShort = fpHalf;
                }
                oWidth = new Dimension(fpShort, Dimension.UnitsEnum.Millimeters);
                oHeight = new Dimension(fpLong, Dimension.UnitsEnum.Millimeters);
                return fpShort > 0;
            }
            switch (eValue)
            {
                case ValueEnum.VAL_MEDIA_NA_LETTER: return Inches(8.5, 11, out oWidth, out oHeight);
                case ValueEnum.VAL_MEDIA_NA_LEGAL: return Inches(8.5, 14, out oWidth, out oHeight);
                case ValueEnum.VAL_MEDIA_LEDGER: return Inches(11, 17, out oWidth, out oHeight);
                case ValueEnum.VAL_MEDIA_EXECUTIVE: return Inches(7.25, 10.5, out oWidth, out oHeight);
                case ValueEnum.VAL_MEDIA_FOLIO: return Inches(8.5, 13, out oWidth, out oHeight);
                case ValueEnum.VAL_MEDIA_INVOICE: return Inches(5.5, 8.5, out oWidth, out oHeight);
                default:
                    oWidth = oHeight = new Dimension(0, Dimension.UnitsEnum.Millimeters);
                    return false;
            }
        }

        private static bool Inches(double fpWidth, double fpHeight, out Dimension oWidth, out Dimension oHeight)
        {
            oWidth = new Dimension(fpWidth, Dimension.UnitsEnum.Inches);
            oHeight = new Dimension(fpHeight, Dimension.UnitsEnum.Inches);
            return true;
        }

        /// <summary>
        /// "8" and "5" (or "5" and "8" in the height's order) make 8.5; "4" and "125" make 4.125.
        /// </summary>
        private static double Number(string sFirst, string sSecond)
        {
            // With one part empty, the concatenation is just the other part, read as a whole
            // number.
            if (sFirst.Length == 0 || sSecond.Length == 0)
            {
                return double.Parse(sFirst + sSecond, CultureInfo.InvariantCulture);
            }
            return double.Parse(sFirst + "." + sSecond, CultureInfo.InvariantCulture);
        }
    }
}
