/*
 * Styles rows of extended status information. The single-value Convert takes an ExtendedStatus
 * and, depending on the parameter, maps its State to a background color, maps its Type (printer,
 * toner or tray) to a Visibility, or passes IsLast through for border drawing. The multi-value
 * Convert collapses a toner status area when both of its first two bound strings are empty.
 * Parameters that match nothing give null, and both ConvertBack methods throw.
 */
using System;
using System.Windows;
using System.Globalization;
using System.Windows.Data;

using VoyagerDesktopUIServices.View.Tiles;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;

namespace VoyagerDesktopUIServices.View.Converters
{
    /// <summary>
    /// class for ExtendedStatus Converter
    /// </summary>
    public class ExtendedStatusConverter : IValueConverter, IMultiValueConverter
    {
        /// <summary>
        /// Convert
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The parameter is cast to string, so it must be a string or null; a null
                // parameter matches no branch.
                if ((string)parameter == "Background")
                {
                    // A direct cast is used here, so the "Background" parameter needs an
                    // ExtendedStatus value.
                    ExtendedStatus extendedStatus = (ExtendedStatus)value;

                    // Each known state has a fixed color string, and any state not listed falls to
                    // the neutral "#EEEEEE".
                    switch (extendedStatus.State)
                    {
                        case PrinterStatusEnum.READY:
                            return "#EAFFD0";
                        case PrinterStatusEnum.WARNING:
                            return "#FDFFDA";
                        case PrinterStatusEnum.ERROR:
                            return "#E3ADA8";
                        case PrinterStatusEnum.UNKNOWN:
                            return "#BEDFF2";
                        case PrinterStatusEnum.RESTRICTION:
                            return "#FCA86D";
                        case PrinterStatusEnum.PRINTING:
                            return "#A6DE5D";
                        default:
                            return "#EEEEEE";
                    }
                }
                else if ((string)parameter == "PrinterStatusVisibility")
                {
                    ExtendedStatus extendedStatus = value as ExtendedStatus;
                    // Each visibility parameter shows the element only for its own status type.
                    // This lets one template hold printer, toner and tray sections with exactly
                    // one visible.
                    return (extendedStatus.Type == ExtendedStatusEnum.PRINTER) ? Visibility.Visible : Visibility.Collapsed;
                }
                else if ((string)parameter == "TonerStatusVisibility")
                {
                    ExtendedStatus extendedStatus = value as ExtendedStatus;
                    return (extendedStatus.Type == ExtendedStatusEnum.TONER) ? Visibility.Visible : Visibility.Collapsed;
                }
                else if ((string)parameter == "TrayStatusVisibility")
                {
                    ExtendedStatus extendedStatus = value as ExtendedStatus;
                    return (extendedStatus.Type == ExtendedStatusEnum.TRAY) ? Visibility.Visible : Visibility.Collapsed;
                }
                else if ((string)parameter == "BorderThickness")
                {
                    // The result is a bool, not a Thickness: the entry's IsLast flag, or true when
                    // the value is not an ExtendedStatus.
                    ExtendedStatus extendedStatus = value as ExtendedStatus;
                    if (extendedStatus != null)
                        return extendedStatus.IsLast;
                    return true;
                }
            }
            else
            {
                // When the value is null, only "TonerStatusNullValueCheck" gives an answer
                // (Collapsed). Every other parameter returns null.
                if ((string)parameter == "TonerStatusNullValueCheck")
                    return Visibility.Collapsed;
            }

            return null;
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary  >
        /// IMultiValue Converter Methods
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // At least two bound values are needed, and any values after the second are ignored.
            if (values != null && values.Length >= 2 && (string)parameter == "TonerStatusNullValueCheck")
            {
                // The as-casts make a non-string value count as empty, the same as null or "".
                string value0 = (values[0]) as string;
                string value1 = (values[1]) as string;

                // The area is collapsed only when both strings are empty. For example, ("", "x")
                // gives Visible and ("", null) gives Collapsed.
                if (value0 == null || value0.Equals(""))
                {
                    if (value1 == null || value1.Equals(""))
                        return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
            // With fewer than two values or a different parameter, no Visibility is produced.
            return null;
        }
        /// <summary>
        /// IMultiValue Converter Methods
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
