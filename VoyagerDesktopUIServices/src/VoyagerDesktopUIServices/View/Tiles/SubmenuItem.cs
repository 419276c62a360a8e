/*
 * Wraps a WPF MenuItem with an optional info badge made of a visibility, a tooltip and an image.
 * Either constructor fills the badge from two messages, taken from a binding or passed in
 * directly. The cbr message wins over the configuration restriction message, and when both are
 * null or empty the badge stays collapsed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Data;

namespace VoyagerDesktopUIServices.View.Tiles
{
    public class SubmenuItem
    {
        MenuItem _menuItem;

        public Visibility InfoImageVisibility { get; set; } = Visibility.Collapsed;
        public SubmenuItem(MenuItem menuItem, DataBindingBase binding)
        {
            _menuItem = menuItem;
            // With a null binding no badge data is set, so the badge keeps its collapsed default
            // and the image and tooltip stay null.
            if (binding != null)
            {
                SetInfoButtonData(binding.GetCbrMessage(), binding.GetConfigRestrictionMessage());
            }
        }

        public SubmenuItem(MenuItem menuItem, string cbrMessage, string configRestrictionMessage)
        {
            _menuItem = menuItem;
            SetInfoButtonData(cbrMessage, configRestrictionMessage);
        }

        public MenuItem TheMenuItem
        {
            get
            {
                return _menuItem;
            }
        }

        public BitmapImage InfoButtonImageSource
        {
            get; set;
        }

        public string InfoButtonTooltip
        {
            get; set;
        }

        private void SetInfoButtonData(string cbrMessage, string configRestrictionMessage)
        {
            // The cbr message is checked first, so when both messages are non-empty only it is
            // shown, with its own badge image.
            if (cbrMessage != null && cbrMessage.Length > 0)
            {
                InfoImageVisibility = Visibility.Visible;
                InfoButtonTooltip = cbrMessage;
                // Each message kind has its own badge image file name, turned into a path by
                // ImageData and loaded as a relative URI.
                string imagePath = ImageData.GetImagePath("UI_Overlay_IconBadge_16_FAC.png");
                InfoButtonImageSource = new BitmapImage(new Uri(imagePath, UriKind.Relative));
                return;
            }
            else if (configRestrictionMessage != null && configRestrictionMessage.Length > 0)
            {
                InfoImageVisibility = Visibility.Visible;
                InfoButtonTooltip = configRestrictionMessage;
                string imagePath = ImageData.GetImagePath("UI_Overlay_IconBadge_16_XML.png");
                InfoButtonImageSource = new BitmapImage(new Uri(imagePath, UriKind.Relative));
                return;
            }

            // Reached only when both messages are null or empty.
            InfoImageVisibility = Visibility.Collapsed;
        }


    }
}
