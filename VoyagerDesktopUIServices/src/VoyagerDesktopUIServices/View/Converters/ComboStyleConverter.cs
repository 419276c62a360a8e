/*
 * Picks the look of a combo box from a bound ComboBoxTile. The binding parameter chooses what
 * comes back: "Template" returns a toggle-button ControlTemplate from application resources, and
 * "PopupBorderBrush" returns a border color string. Tiles whose ComboBoxStyle is POPUP get the
 * popup variant, and other tiles get the standard one. Any other parameter or a null value gives
 * null.
 */
using System;

using System.Globalization;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;

using VoyagerDesktopUIServices.View.Tiles;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;


namespace VoyagerDesktopUIServices.View.Converters
{
    /// <summary>
    /// ComboStyle Converter
    /// </summary>
    public class ComboStyleConverter : IValueConverter
    {
        /// <summary>
        /// Convert
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // If value is not a ComboBoxTile, the as-cast gives null. The Template branch
                // still accepts that and returns the standard template.
                ComboBoxTile comboBoxTile = value as ComboBoxTile;

                // The parameter must not be null, because ToString is called on it.
                if (parameter.ToString() == "Template")
                {
                    // The as-cast turns a resource that is not a ControlTemplate into null instead
                    // of throwing.
                    if (comboBoxTile != null && comboBoxTile.ComboBoxStyle == OptionMoleculeData.StyleType.POPUP)
                        return Application.Current.Resources["ComboBoxToggleButtonPopup"] as ControlTemplate;
                    else
                        return Application.Current.Resources["ComboBoxToggleButton"] as ControlTemplate;
                }
                else if (comboBoxTile != null && parameter.ToString() == "PopupBorderBrush")
                {
                    // Colors are returned as text, for example "White" or "#888888", and left to
                    // the binding target to interpret.
                    if (comboBoxTile.ComboBoxStyle == OptionMoleculeData.StyleType.POPUP)
                        return @"White";
                    else
                        return @"#888888";
                }
            }
            // A null value, a non-tile with "PopupBorderBrush", or an unknown parameter ends here.
            return null;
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
