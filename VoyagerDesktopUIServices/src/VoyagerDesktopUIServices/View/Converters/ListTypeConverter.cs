/*
 * Picks a relative arrow image path for a StockLibraryItem row, giving a down arrow when the item
 * is expanded and a right arrow otherwise. It applies only when the parameter is exactly "Image".
 * Any other value or parameter yields null, and the converter is one-way only.
 */
using System;
using VoyagerDesktopUIServices.View.Tiles;
using System.Globalization;
using System.Windows.Data;

namespace VoyagerDesktopUIServices.View.Converters
{
    public class ListTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            StockLibraryItem item = value as StockLibraryItem;
            // The item check comes first and short-circuits, so a null parameter throws only when
            // the value is a StockLibraryItem. Equals is an exact, case-sensitive match.
            if (item != null && parameter.ToString().Equals("Image"))
            {
                if (item.IsExpanded)
                {
                    return "..\\..\\images\\UI_Element_AdjustmentArrow_Down_000000.gif";
                }
                else
                {
                    return "..\\..\\images\\UI_Element_AdjustmentArrow_Right_000000.gif";
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding back is not supported, so this converter suits only one-way bindings.
            throw new NotSupportedException();
        }
    }
}
