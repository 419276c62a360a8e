/*
 * Converts between a double and a GridLength for WPF bindings; Convert unboxes the value as a
 * double, so any other boxed type throws, and ConvertBack returns the GridLength's Value.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace VoyagerDesktopUIServices.View.Converters
{
    public class GridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double d = (double)value;
            // The single-argument constructor uses the Pixel unit, so 120.0 becomes a fixed
            // 120-pixel length, and ConvertBack gives 120.0 back.
            GridLength g = new GridLength(d);

            return g;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            GridLength d = (GridLength)value;

            return d.Value;
        }
    }
}
