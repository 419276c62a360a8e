/*
 * Styles one entry of a saved-settings list by its IsParticipating flag. The parameter picks what
 * comes back: an add/remove button image path, tooltip text, header or line style, image opacity,
 * or list item background. Participating entries get the remove image, the exclude tooltip and the
 * normal styles. Other entries get the add image, the include tooltip, disabled styles, half
 * opacity and a gray background. Anything that is not a SavedSettingElement, and any unknown
 * parameter, gives null.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Globalization;
using System.Windows.Data;

using VoyagerDesktopUIServices.TextResources;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View.Converters
{
    /// <summary>
    /// Class for SavedChangedSettingsConverter Converter
    /// </summary>
    public class SavedChangedSettingsConverter : IValueConverter
    {
        /// <summary>
        /// Convert
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An is-check accepts subclasses and rejects null, unlike the exact type matches in
            // the other converters.
            if (value is SavedSettingElement)
            {
                SavedSettingElement savedElement = value as SavedSettingElement;

                // The parameter must not be null here, because ToString is called on it.
                if (parameter.ToString() == "ButtonImage")
                {
                    if (savedElement.IsParticipating == true)
                    {
                        if (SystemParameters.HighContrast == true)
                        {
                            // The white (FFFFFF) image is chosen only in high contrast mode when
                            // the window color is not exactly (255, 255, 255). High contrast on a
                            // pure white window, like normal mode, falls through to the black
                            // image.
                            Color windowsBackgroundColor = SystemColors.WindowColor;

                            if ((windowsBackgroundColor.R != 255) || (windowsBackgroundColor.G != 255) || (windowsBackgroundColor.B != 255))
                                return @"..\..\images\UI_Buttons_16_Remove_FFFFFF.png";
                        }

                        return @"..\..\images\UI_Buttons_16_Remove_000000.png";
                    }
                    else
                    {
                        if (SystemParameters.HighContrast == true)
                        {
                            // The add image uses the same rule: white only in high contrast on a
                            // non-white window, black otherwise.
                            Color windowsBackgroundColor = SystemColors.WindowColor;

                            if ((windowsBackgroundColor.R != 255) || (windowsBackgroundColor.G != 255) || (windowsBackgroundColor.B != 255))
                                return @"..\..\images\UI_Buttons_16_Add_FFFFFF.png";
                        }

                        return @"..\..\images\UI_Buttons_16_Add_000000.png";
                    }
                }
                else if (parameter.ToString() == "ButtonTooltip")
                {
                    // The tooltip names the action the button performs, so a participating entry
                    // offers exclude and a non-participating one offers include.
                    if (savedElement.IsParticipating == true)
                        return TextResources.TextResources.IDS_EXCLUDE;
                    else
                        return TextResources.TextResources.IDS_INCLUDE;
                }
                else if (parameter.ToString() == "HeaderStyle")
                {
                    if (savedElement.IsParticipating == true)
                        return Application.Current.FindResource("ButtonHeaderStyle");
                    else
                        return Application.Current.FindResource("DisabledButtonHeaderStyle");
                }
                else if (parameter.ToString() == "LineStyle")
                {
                    if (savedElement.IsParticipating == true)
                        return Application.Current.FindResource("ButtonTextStyle");
                    else
                        return Application.Current.FindResource("DisabledButtonTextStyle");
                }
                else if (parameter.ToString() == "ImageOpacity")
                {
                    // A non-participating entry's image is shown at half opacity (0.5 versus 1.0).
                    if (savedElement.IsParticipating == true)
                        return 1.0;
                    else
                        return 0.5;
                }
                else if (parameter.ToString() == "ListBoxItemBackground")
                {
                    if (savedElement.IsParticipating == true)
                        return Application.Current.FindResource("ListBoxItemBackgroundBrush");
                    else
                        return Application.Current.FindResource("GrayBackgroundBrush");
                }
            }

            // Non-matching values and unknown parameters give null.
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
