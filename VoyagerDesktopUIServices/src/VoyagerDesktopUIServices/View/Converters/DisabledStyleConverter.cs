/*
 * Turns an enabled state into a foreground color, an opacity or a border thickness for bindings.
 * The source can be an OptionItem, a plain bool or a MenuItem, matched by exact type, and the
 * parameter picks which property to produce. In high contrast mode a disabled element still gets
 * "#B0B0B0". An enabled one follows the system window color: "Black" only on a pure white window
 * and "White" otherwise. Results are color strings, numbers or a Thickness, and any unhandled
 * combination of source type and parameter gives null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Globalization;
using System.Windows.Data;

using VoyagerDesktopUIServices.TextResources;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using VoyagerDesktopUIServices.View.Tiles;


namespace VoyagerDesktopUIServices.View.Converters
{
    /// <summary>
    /// Class for DisabledStyleConverter 
    /// </summary>
    public class DisabledStyleConverter : IValueConverter
    {
        /// <summary>
        /// Convert
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // This is an exact type match, so subclasses of OptionItem fall through every
                // branch to null.
                if (value.GetType() == typeof(OptionItem))
                {
                    OptionItem optionItem = value as OptionItem;
                    if (optionItem == null)
                        return null;

                    // When the parameter is null, an option item gets no style and reaches the
                    // final null.
                    if (parameter != null)
                    {
                        if (parameter.ToString() == "DataTemplateForeground")
                        {
                            // The disabled check comes first, so disabled items are gray in both
                            // modes. Only enabled items need the window color to pick a readable
                            // text color.
                            if (SystemParameters.HighContrast == true)
                            {
                                if (optionItem.IsEnabled == false)
                                    return "#B0B0B0";

                                // Any channel below 255 counts as non-white. For example, a window
                                // color of (255, 255, 254) gives "White", and only exactly (255,
                                // 255, 255) gives "Black"; alpha is not checked.
                                Color windowsBackgroundColor = SystemColors.WindowColor;

                                if ((windowsBackgroundColor.R != 255) || (windowsBackgroundColor.G != 255) || (windowsBackgroundColor.B != 255))
                                {
                                    return "White";
                                }
                                else
                                    return "Black";
                            }

                            if (optionItem.IsEnabled == false)
                                return "#B0B0B0";

                            // In normal contrast mode an enabled option's text is always black.
                            return "Black";
                        }
                        else if (parameter.ToString() == "PopupDataTemplateForeground")
                        {
                            if (SystemParameters.HighContrast == true)
                            {
                                if (optionItem.IsEnabled == false)
                                    return "#B0B0B0";

                                Color windowsBackgroundColor = SystemColors.WindowColor;

                                if ((windowsBackgroundColor.R != 255) || (windowsBackgroundColor.G != 255) || (windowsBackgroundColor.B != 255))
                                {
                                    return "White";
                                }
                                else
                                    return "Black";
                            }
                            if (optionItem.IsEnabled == false)
                                return "#B0B0B0";
                            else
                            {
                                // In the popup list, outside high contrast, selection decides the
                                // color of an enabled option: "White" when selected and "Black"
                                // otherwise. In high contrast, selection has no effect.
                                if (optionItem.IsSelected == true)
                                    return "White";
                                else
                                    return "Black";
                            }
                        }
                        else if (parameter.ToString() == "DataTemplateOpacity")
                        {
                            // Option items fade to 0.3, whereas the bool and MenuItem
                            // "ControlOpacity" cases use 0.4.
                            if (optionItem.IsEnabled == false)
                                return 0.3;

                            return 1;
                        }
                    }
                }
                else if (value.GetType() == typeof(bool))
                {
                    // A bool source is taken as the enabled flag itself, so the binding can point
                    // straight at an IsEnabled-style property.
                    bool isEnabled = (bool)value;

                    if (parameter != null)
                    {
                        if (parameter.ToString() == "ControlForeground")
                        {
                            if (SystemParameters.HighContrast == true)
                            {
                                if (isEnabled == false)
                                    return "#B0B0B0";

                                Color windowsBackgroundColor = SystemColors.WindowColor;

                                if ((windowsBackgroundColor.R != 255) || (windowsBackgroundColor.G != 255) || (windowsBackgroundColor.B != 255))
                                {
                                    return "White";
                                }
                                else
                                    return "Black";
                            }

                            if (isEnabled == false)
                                return "#B0B0B0";

                            return "Black";
                        }
                        else if (parameter.ToString() == "ControlOpacity")
                        {
                            if (isEnabled == false)
                                return 0.4;

                            return 1;
                        }
                        else if (parameter.ToString() == "TextEditBorderThickness")
                        {
                            if (isEnabled == false)
                            {
                                Thickness thick = new Thickness();
                                // When disabled, the border is 1 on all four sides.
                                thick.Bottom = thick.Left = thick.Right = thick.Top = (double)1;
                                return thick;
                            }
                            else
                            {
                                // When enabled, the right edge is 0, so the border is drawn on the
                                // left, top and bottom only, that is Thickness(1, 1, 0, 1) in
                                // Left, Top, Right, Bottom order.
                                Thickness thick = new Thickness();
                                thick.Bottom = 1;
                                thick.Left = 1;
                                thick.Right = 0;
                                thick.Top = 1;
                                return thick;
                            }
                        }
                    }
                }
                else if (value.GetType() == typeof(MenuItem))
                {
                    // For a MenuItem, the enabled flag is read from the item.
                    // "TextEditBorderThickness" is not handled here and gives null.
                    MenuItem menuItem = value as MenuItem;
                    bool isEnabled = menuItem.IsEnabled;

                    if (parameter != null)
                    {
                        if (parameter.ToString() == "ControlForeground")
                        {
                            if (SystemParameters.HighContrast == true)
                            {
                                if (isEnabled == false)
                                    return "#B0B0B0";

                                Color windowsBackgroundColor = SystemColors.WindowColor;

                                if ((windowsBackgroundColor.R != 255) || (windowsBackgroundColor.G != 255) || (windowsBackgroundColor.B != 255))
                                {
                                    return "White";
                                }
                                else
                                    return "Black";
                            }

                            if (isEnabled == false)
                                return "#B0B0B0";

                            return "Black";
                        }
                        else if (parameter.ToString() == "ControlOpacity")
                        {
                            if (isEnabled == false)
                                return 0.4;

                            return 1;
                        }
                    }
                }
            }

            // A null value, an unmatched source type, or a parameter no branch recognises all end
            // here.
            return null;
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
