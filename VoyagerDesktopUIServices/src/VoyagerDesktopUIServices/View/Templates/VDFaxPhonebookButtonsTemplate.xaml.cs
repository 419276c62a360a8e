/*
 * A fax phonebook button bar that keeps the view-model services. After building its XAML, it picks
 * one of two colour variants of the import button's open icon, depending on whether Windows
 * high-contrast mode is on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;

namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDFaxPhonebookButtonsTemplate : UserControl
    {
        private IViewModelServices _viewModelServices;

        public VDFaxPhonebookButtonsTemplate(IViewModelServices viewModelServices)
        {
            _viewModelServices = viewModelServices;

            InitializeComponent();
            // Read once at construction, so turning high contrast on or off while the control is
            // shown keeps the earlier icon.
            if (SystemParameters.HighContrast)
            {
                ImportPhoneBookImg.Source = new BitmapImage(new Uri(ImageData.GetImagePath("UI_Buttons_16_Open_737373.png"), UriKind.Relative));
            }
            else
            {
                ImportPhoneBookImg.Source = new BitmapImage(new Uri(ImageData.GetImagePath("UI_Buttons_16_Open_000000.png"), UriKind.Relative));
            }
        }
    }
}
