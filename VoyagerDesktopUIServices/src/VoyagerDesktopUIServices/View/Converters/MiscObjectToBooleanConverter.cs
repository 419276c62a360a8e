/*
 * Returns a bool chosen by the binding parameter. "OppositeBoolean" always yields false,
 * "InfoButtonEnabled" decides from a SummaryHelper, and any other parameter, including null,
 * yields true.
 */
using System;

using System.Globalization;
using System.Windows.Data;

using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View.Converters
{
    /// <summary>
    /// Class for miscellaneous Converter, does not map to any one tile.
    /// </summary>
    public class MiscObjectToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Convert
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (null != parameter && parameter.ToString() == "OppositeBoolean")
            {
                // The bound value is not looked at in this branch.
                return false;
            }
            else if (null != parameter && parameter.ToString() == "InfoButtonEnabled")
            {
                SummaryHelper singleTileData = value as SummaryHelper;

                if (singleTileData != null)
                {
                    // The button is enabled only when the tooltip text is non-empty and the info
                    // image is not Visible, so Hidden and Collapsed both count. For example,
                    // tooltip "x" with Collapsed gives true, and an empty tooltip gives false.
                    return
                        (   // No tooltip, no user access
                            singleTileData.InfoButtonTooltip != null &&
                            singleTileData.InfoButtonTooltip.Length > 0 &&
                            singleTileData.InfoImageVisibility != System.Windows.Visibility.Visible
                        );
                }

                // A value that is not a SummaryHelper, including null, leaves the button enabled.
                return true;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
