/*
 * A device model list that passes each selection on to the DeviceModelListTile in its DataContext.
 * It selects all search-box text when the box has focus on load, is tabbed into, or still shows
 * the search placeholder.
 */
using VoyagerDesktopUIServices.View.Tiles;

using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using Obrefen.Printers.Extensions.Common.Utility;
using static ObbeNo.DataModelIdsClr;


namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDDeviceModelListTemplate : UserControl
    {
        public VDDeviceModelListTemplate()
        {
            InitializeComponent();
            this.Loaded += VDDeviceModelListTemplate_Loaded;
        }

        void VDDeviceModelListTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            if(SearchTextBox.IsFocused)
            {
                SearchTextBox.SelectAll();
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection or a non-OptionItem gives null, and that null is still passed to
            // the tile.
            OptionItem selectedItem = DeviceModelList.SelectedItem as OptionItem;
            (this.DataContext as DeviceModelListTile).OnSelectionChanged(selectedItem);
        }

        private void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.KeyboardDevice.IsKeyDown(Key.Tab))
            {
                (sender as TextBox).SelectAll();
            }
            // The placeholder text is selected so the first keystroke replaces it rather than
            // appending to it.
            if ((sender as TextBox).Text == TextResources.TextResources.IDS_SEARCH_WITH_ELLIPSES)
            {
                (sender as TextBox).SelectAll();
            }
        }
    }
}
