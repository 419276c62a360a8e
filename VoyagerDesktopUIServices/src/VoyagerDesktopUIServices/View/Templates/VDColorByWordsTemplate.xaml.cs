namespace VoyagerDesktopUIServices.View.Templates
{
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Interaction logic for VDColorByWordsTemplate.xaml
    /// </summary>
    public partial class VDColorByWordsTemplate : UserControl
    {
        /// <summary>
        /// The open state is used to toggle the menu open and closed.
        /// </summary>
        private bool menuOpen;

        /// <summary>
        /// Initializes a new instance of the <see cref="VDColorByWordsTemplate" /> class.
        /// </summary>
        public VDColorByWordsTemplate()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the color by words list box.
        /// </summary>
        public ListBox ListBox
        {
            get { return this.listBox; }
        }

        /// <summary>
        /// Called when the user clicks the edit keyword button.
        /// </summary>
        /// <param name="sender">The object generated the event.</param>
        /// <param name="e">An object containing event data.</param>
        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            // Each row handler maps the clicked button back to its row index and passes that index
            // to the tile held in DataContext, so the DataContext must be a ColorByWordsTile.
            Button clickedButton = sender as Button;

            // FindName on the button resolves within the item's control template, so "border" is
            // the template root whose TemplatedParent is the list item.
            Border buttonTemplate = clickedButton.FindName("border") as Border;

            ExtendedListBoxItem listBoxItem = buttonTemplate.TemplatedParent as ExtendedListBoxItem;

            // IndexOf returns -1 if the item is not in the list, and that value is passed on
            // unchanged.
            int itemIndex = this.listBox.Items.IndexOf(listBoxItem);

            (this.DataContext as VoyagerDesktopUIServices.View.Tiles.ColorByWordsTile).Edit_Button_Click(itemIndex, e);
        }

        /// <summary>
        /// Called when the user clicks the save button.
        /// </summary>
        /// <param name="sender">The object generated the event.</param>
        /// <param name="e">An object containing event data.</param>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            Button clickedButton = sender as Button;

            Border buttonTemplate = clickedButton.FindName("border") as Border;

            ExtendedListBoxItem listBoxItem = buttonTemplate.TemplatedParent as ExtendedListBoxItem;

            int itemIndex = this.listBox.Items.IndexOf(listBoxItem);

            (this.DataContext as VoyagerDesktopUIServices.View.Tiles.ColorByWordsTile).Save_Button_Click(itemIndex, e);
        }

        /// <summary>
        /// Called when the user clicks the delete button.
        /// </summary>
        /// <param name="sender">The object generated the event.</param>
        /// <param name="e">An object containing event data.</param>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            Button clickedButton = sender as Button;

            Border buttonTemplate = clickedButton.FindName("border") as Border;

            ExtendedListBoxItem listBoxItem = buttonTemplate.TemplatedParent as ExtendedListBoxItem;

            int itemIndex = this.listBox.Items.IndexOf(listBoxItem);

            (this.DataContext as VoyagerDesktopUIServices.View.Tiles.ColorByWordsTile).Delete_Button_Click(itemIndex, e);
        }


        /// <summary>
        /// Called when the user clicks the move up command from the menu.
        /// </summary>
        /// <param name="sender">The object generated the event.</param>
        /// <param name="e">An object containing event data.</param>
        private void MoveUp_Click(object sender, RoutedEventArgs e)
        {
            // Menu items sit in a ContextMenu outside the item's visual tree, so the row is found
            // through the menu's PlacementTarget, which MenuButton_Click sets to the "..." button.
            ContextMenu clickedButtonMenu = (sender as MenuItem).Parent as ContextMenu;

            Button clickedButton = clickedButtonMenu.PlacementTarget as Button;

            Border buttonTemplate = clickedButton.FindName("border") as Border;

            ExtendedListBoxItem listBoxItem = buttonTemplate.TemplatedParent as ExtendedListBoxItem;

            int itemIndex = this.listBox.Items.IndexOf(listBoxItem);

            (this.DataContext as VoyagerDesktopUIServices.View.Tiles.ColorByWordsTile).Move_Up_Menu_Click(itemIndex, e);
        }

        /// <summary>
        /// Called when the user clicks the move down command from the menu.
        /// </summary>
        /// <param name="sender">The object generated the event.</param>
        /// <param name="e">An object containing event data.</param>
        private void MoveDown_Click(object sender, RoutedEventArgs e)
        {
            // Same lookup as Move Up: PlacementTarget leads back to the row's button.
            ContextMenu clickedButtonMenu = (sender as MenuItem).Parent as ContextMenu;

            Button clickedButton = clickedButtonMenu.PlacementTarget as Button;

            Border buttonTemplate = clickedButton.FindName("border") as Border;

            ExtendedListBoxItem listBoxItem = buttonTemplate.TemplatedParent as ExtendedListBoxItem;

            int itemIndex = this.listBox.Items.IndexOf(listBoxItem);

            (this.DataContext as VoyagerDesktopUIServices.View.Tiles.ColorByWordsTile).Move_Down_Menu_Click(itemIndex, e);
        }

        /// <summary>
        /// Called when the user clicks the cancel command from the menu.
        /// </summary>
        /// <param name="sender">The object generated the event.</param>
        /// <param name="e">An object containing event data.</param>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Same lookup as Move Up; the tile decides what cancelling does for that row.
            ContextMenu clickedButtonMenu = (sender as MenuItem).Parent as ContextMenu;

            Button clickedButton = clickedButtonMenu.PlacementTarget as Button;

            Border buttonTemplate = clickedButton.FindName("border") as Border;

            ExtendedListBoxItem listBoxItem = buttonTemplate.TemplatedParent as ExtendedListBoxItem;

            int itemIndex = this.listBox.Items.IndexOf(listBoxItem);

            (this.DataContext as VoyagerDesktopUIServices.View.Tiles.ColorByWordsTile).Cancel_Menu_Click(itemIndex, e);
        }

        /// <summary>
        /// Opens and closes the menu.
        /// </summary>
        /// <param name="sender">The object generated the event.</param>
        /// <param name="e">An object containing event data.</param>
        private void MenuButton_Click(object sender, RoutedEventArgs e)
        {
            Button menuButton = sender as Button;
            ContextMenu cm = menuButton.ContextMenu;

            // One flag is shared by every row's menu, so clicking a different row's button while a
            // menu is open closes rather than opens.
            if (!this.menuOpen)
            {
                // Setting PlacementTarget here is what lets the menu item handlers find their row.
                cm.PlacementTarget = menuButton;
                cm.Placement = PlacementMode.Bottom;
                cm.IsOpen = true;
                this.menuOpen = true;
            }
            else
            {
                // If the menu closed on its own, the flag stays true and the next click only
                // clears it.
                cm.IsOpen = false;
                this.menuOpen = false;
            }
        }
    }
}
