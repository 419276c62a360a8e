/*
 * Maps a menu item to display values for WPF bindings, choosing the result by searching the
 * parameter string for key words. LoadedStockMenuItem values expose their stock size, type, color
 * and images. Any other non-null value is treated as a job option, which reports fixed defaults or
 * reads info-button data from OptionItem or SubmenuItem. A null value, an unmatched key, or a key
 * that does not apply to the value's type yields null, and binding back always throws.
 */
using System;
using VoyagerDesktopUIServices.View.Tiles;
using Obrefen.Printers.Extensions.Common.Utility;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

namespace VoyagerDesktopUIServices.View.Converters
{
    public class MenuItemTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // When the value is non-null, the parameter must be non-null too, because every branch
            // calls ToString on it.
            if (value != null)
            {
                if (value is LoadedStockMenuItem)
                {
                    // Keys are matched with Contains in the order written, so the first match
                    // wins. For example, "LoadedStockSizeLabel" returns Size, and a parameter
                    // holding two keys is served only by the earlier one.
                    if (parameter.ToString().Contains("CheckMenuItemType"))
                    {
                        return "LoadedStock";
                    }
                    else if (parameter.ToString().Contains("LoadedStockSize"))
                    {
                        LoadedStockMenuItem item = value as LoadedStockMenuItem;
                        return item.Size;
                    }
                    else if (parameter.ToString().Contains("LoadedStockType"))
                    {
                        LoadedStockMenuItem item = value as LoadedStockMenuItem;
                        return item.Type;
                    }
                    else if (parameter.ToString().Contains("LoadedStockColor"))
                    {
                        LoadedStockMenuItem item = value as LoadedStockMenuItem;
                        return item.Color;
                    }
                    else if (parameter.ToString().Contains("BaseImage"))
                    {
                        LoadedStockMenuItem item = value as LoadedStockMenuItem;
                        return item.BaseImage;
                    }
                    else if (parameter.ToString().Contains("OverlayImage"))
                    {
                        LoadedStockMenuItem item = value as LoadedStockMenuItem;
                        return item.OverlayImage;
                    }
                    else if (parameter.ToString().Contains("ImageVisibility"))
                    {
                        LoadedStockMenuItem item = value as LoadedStockMenuItem;
                        // The overlay is shown only when OverlayImage is non-null, and the result
                        // is a Visibility value, not a bool.
                        return (item.OverlayImage != null ? Visibility.Visible : Visibility.Collapsed);
                    }
                    else if (parameter.ToString().Contains("ColorSupported"))
                    {
                        LoadedStockMenuItem item = value as LoadedStockMenuItem;
                        // The result is the string "True" or "False", not a bool, so the bound
                        // target must accept a string.
                        if (item.Color == null)
                        {
                            return "False";
                        }
                        else
                        {
                            return "True";
                        }
                    }
                    else if (parameter.ToString().Contains("SelectionDotImage"))
                    {
                        // Loaded stock always uses the dot image, unlike job options, which choose
                        // between a check and a dot below.
                        return "/belvinor-uiservices;component/Images/UI_Element_SelectionDot_000000.png";
                    }
                }
                else // Job options
                {
                    // "ImageVisibility" is tested before the InfoButton keys, so a parameter like
                    // "InfoButtonImageVisibility" would stop here with Collapsed.
                    if (parameter.ToString().Contains("ImageVisibility"))
                    {
                        return Visibility.Collapsed;
                    }
                    else if (parameter.ToString().Contains("CheckMenuItemType"))
                    {
                        return "Other";
                    }
                    else if (parameter.ToString().Contains("ColorSupported"))
                    {
                        return "False";
                    }
                    else if (parameter.ToString().Contains("SelectionDotImage"))
                    {
                        // A ToggleOptionItem gets the check image, and every other job option gets
                        // the dot.
                        if (value is ToggleOptionItem)
                        {
                            return "/belvinor-uiservices;component/Images/UI_Element_SelectionCheck_000000.png";
                        }
                        else
                        {
                            return "/belvinor-uiservices;component/Images/UI_Element_SelectionDot_000000.png";
                        }
                    }
                    else if (parameter.ToString().Contains("InfoButtonImage"))
                    {
                        // Only OptionItem and SubmenuItem supply an info image. Other types fall
                        // out of the branch and return null.
                        if (value is OptionItem)
                        {
                            return ((OptionItem)value).InfoButtonImageSource;
                        }
                        else if (value is SubmenuItem)
                        {
                            return ((SubmenuItem)value).InfoButtonImageSource;
                        }
                    }
                    else if (parameter.ToString().Contains("InfoButtonTooltip"))
                    {
                        if (value is OptionItem)
                        {
                            return ((OptionItem)value).InfoButtonTooltip;
                        }
                        else if (value is SubmenuItem)
                        {
                            return ((SubmenuItem)value).InfoButtonTooltip;
                        }
                    }
                    else if (parameter.ToString().Contains("InfoButtonVisibility"))
                    {
                        if (value is OptionItem)
                        {
                            OptionItem ot = value as OptionItem;
                            // An OptionItem shows its info button only when both Data and
                            // Data.Image are set. Otherwise it is Collapsed regardless of its
                            // InfoImageVisibility.
                            if (ot.Data != null && ot.Data.Image != null)
                            {
                                return ((OptionItem)value).InfoImageVisibility;
                            }
                            else
                            {
                                return Visibility.Collapsed;
                            }
                        }
                        else if (value is SubmenuItem)
                        {
                            return ((SubmenuItem)value).InfoImageVisibility;
                        }
                        else if (value is ActionMenuItem)
                        {
                            // Types other than OptionItem, SubmenuItem and ActionMenuItem fall
                            // through to null.
                            return Visibility.Collapsed;
                        }
                    }
                }
            }

            // Reached for a null value and for any key that did not match a branch or a type.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding back is not supported, so this converter suits only one-way bindings.
            throw new NotSupportedException();
        }
    }
}
