using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VoyagerDesktopUIServices.View.Tiles;
using TextResources = VoyagerDesktopUIServices.TextResources.TextResources;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDStockLibraryListTemplate.xaml
    /// </summary>
    public partial class VDStockLibraryListTemplate : UserControl
    {
        public VDStockLibraryListTemplate()
        {
            InitializeComponent();
            Loaded += VDStockLibraryListTemplate_Loaded;
        }
        
        /// <summary>
        /// Selects the search text only if the box already has focus when the control loads.
        /// </summary>
        private void VDStockLibraryListTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            if(SearchTextBox.IsFocused)
            {
                SearchTextBox.SelectAll();
            }
        }

        /// <summary>
        /// Text is selected when focus arrives by Tab, or when the box still shows the search
        /// placeholder, so typing replaces it.
        /// </summary>
        private void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var keyboardDevice = e.KeyboardDevice;

            if (keyboardDevice.IsKeyDown(Key.Tab))
            {
                (sender as TextBox).SelectAll();
            }

            if((sender as TextBox).Text == TextResources.TextResources.IDS_SEARCH_WITH_ELLIPSES)
            {
                (sender as TextBox).SelectAll();
            }
        }

        /// <summary>
        /// Event handler for the 'more/less' button on a stock library item in the stock library list
        /// </summary>
        private void MoreOrLessButton_Click(object sender, RoutedEventArgs e)
        {
            // The clicked element's DataContext is the StockLibraryItem for that row; nothing
            // happens unless both it and the tile are present.
            var vm = (e.OriginalSource as FrameworkElement).DataContext as StockLibraryItem;
            var dataContext = DataContext as StockLibraryListTile;

            if (vm != null && dataContext != null)
            {
                dataContext.MoreOrLessButton_Click(vm);
            }
        }

        /// <summary>
        /// Event handler for when a user does a double-click left mouse down on a list box item
        /// </summary>
        private void ListBoxItem_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            (this.DataContext as StockLibraryListTile)?.ItemDoubleClick();
        }
    }
}
