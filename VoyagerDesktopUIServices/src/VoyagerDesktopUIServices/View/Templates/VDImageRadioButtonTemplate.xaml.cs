/*
 * An image radio button that, when checked, tells the SavedSettingsImageItem in its DataContext to
 * process the selection.
 */
using System.Windows;
using System.Windows.Controls;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDImageRadioButtonTemplate.xaml
    /// </summary>
    public partial class VDImageRadioButtonTemplate : UserControl
    {
        public VDImageRadioButtonTemplate()
        {
            InitializeComponent();
        }

        private void ImageButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton button = sender as RadioButton;
            SavedSettingsImageItem mii = button.DataContext as SavedSettingsImageItem;
            // Any other DataContext type is ignored, so checking a button bound to something else
            // has no effect.
            if (null != mii)
            {
                mii.ProcessImageSelection();
            }
        }
    }
}
