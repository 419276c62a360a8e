/*
 * Maps a bound option or action-menu item to a Visibility value. The element is shown only when
 * the item's data carries an action flagged MakeActionVisibleToUser; every other input collapses
 * it.
 */
using System;
using System.Windows;
using System.Globalization;
using System.Windows.Data;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using VoyagerDesktopUIServices.View.Tiles;

namespace VoyagerDesktopUIServices.View.Converters
{
    /// <summary>
    /// Class for Action based Visibility Converter
    /// </summary>
    public class ActionToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert 
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The type test is an exact match, so a subclass of OptionItem or ActionMenuItem
                // does not enter either branch and ends up Collapsed.
                if (value.GetType() == typeof(OptionItem))
                {
                    OptionItem valueObj = value as OptionItem;
                    // For an option item, a missing Action collapses the element, the same as an
                    // action that is not marked visible.
                    if (valueObj.Data.Action == null || !valueObj.Data.Action.MakeActionVisibleToUser)
                        return Visibility.Collapsed;
                    else
                        return Visibility.Visible;
                }
                else if (value.GetType() == typeof(ActionMenuItem))
                {
                    ActionMenuItem valueObj = value as ActionMenuItem;
                    if (!valueObj.Data.Action.MakeActionVisibleToUser)
                        return Visibility.Collapsed;
                    else
                        return Visibility.Visible;
                }
            }
            // Null values and any other source type land here, so the default result is hidden.
            return Visibility.Collapsed;
        }

        /// <summary>
        /// ConvertBack 
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter; writing a value back throws.
            throw new NotImplementedException();
        }
    }
}
