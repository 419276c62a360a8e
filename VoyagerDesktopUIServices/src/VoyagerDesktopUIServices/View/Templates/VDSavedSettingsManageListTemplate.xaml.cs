using System.Windows;
using System.Windows.Controls;
using VoyagerDesktopUIServices.View.Tiles;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Saved Settings Manage List Template
    /// </summary>
    public partial class VDSavedSettingsManageListTemplate : UserControl
    {
        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public VDSavedSettingsManageListTemplate()
        {
            InitializeComponent();
            Initialize();
        }
        #endregion

        /// <summary>
        /// Gets the source of the remove icon.
        /// </summary>
        /// <value>
        /// The source of the remove icon.
        /// </value>
        public string RemoveButtonImgSource { get; private set; }
        
        /// <summary>
        /// Gets the source of the Edit icon.
        /// </summary>
        /// <value>
        /// The source of the edit icon.
        /// </value>
        public string EditButtonImgSource { get; private set; }

        /// <summary>
        /// Gets the source of the up arrow icon.
        /// </summary>
        /// <value>
        /// The source of the up arrow icon.
        /// </value>
        public string UpArrowButtonImgSource { get; private set; }

        /// <summary>
        /// Gets the source of the down arrow icon.
        /// </summary>
        /// <value>
        /// The source of the down arrow icon.
        /// </value>
        public string DownArrowButtonImgSource { get; private set; }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {            
            // Window color decides the icon set: a non-white high-contrast window gets white
            // icons, and a white window or normal mode gets black ones. These properties raise no
            // change notification, so the choice is made once per instance.
            if (SystemParameters.HighContrast)
            {
                if (SystemColors.WindowColor.R != 255 || SystemColors.WindowColor.G != 255 || SystemColors.WindowColor.B != 255)
                {
                    // These are pack-style component paths; the binding converts each string into
                    // an image source.
                    RemoveButtonImgSource = "/belvinor-uiservices;component/Images/UI_Buttons_16_Remove_FFFFFF.png";
                    EditButtonImgSource = "/belvinor-uiservices;component/Images/UI_Buttons_16_Edit_FFFFFF.png";
                    UpArrowButtonImgSource = "/belvinor-uiservices;component/Images/UI_Element_UpArrow_FFFFFF.png";
                    DownArrowButtonImgSource = "/belvinor-uiservices;component/Images/UI_Element_DownArrow_FFFFFF.png";
                }
                else
                {
                    RemoveButtonImgSource = "/belvinor-uiservices;component/Images/UI_Buttons_16_Remove_000000.png";
                    EditButtonImgSource = "/belvinor-uiservices;component/Images/UI_Buttons_16_Edit_000000.png";
                    UpArrowButtonImgSource = "/belvinor-uiservices;component/Images/UI_Element_UpArrow_000000.png";
                    DownArrowButtonImgSource = "/belvinor-uiservices;component/Images/UI_Element_DownArrow_000000.png";
                }
            }
            else
            {
                RemoveButtonImgSource = "/belvinor-uiservices;component/Images/UI_Buttons_16_Remove_000000.png";
                EditButtonImgSource = "/belvinor-uiservices;component/Images/UI_Buttons_16_Edit_000000.png";
                UpArrowButtonImgSource = "/belvinor-uiservices;component/Images/UI_Element_UpArrow_000000.png";
                DownArrowButtonImgSource = "/belvinor-uiservices;component/Images/UI_Element_DownArrow_000000.png";
            }
        }

        /// <summary>
        /// Invoked when the Delete button clicked.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The parameters of the ButtonBase.Click event.</param>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            // All four handlers depend on the button sitting inside the SavedSettingItemStyle
            // control template, where a Border named "border" is the root element.
            Button btnClicked = sender as Button;

            // FindName on a button inside a control template searches that template's name scope,
            // which contains the Border named "border".
            Border border = btnClicked.FindName("border") as Border;
            if (border != null)
            {
                // delete clicked.
                ListBoxItem lbi = border.TemplatedParent as ListBoxItem;
                object item = lbi.Content; 

                // let tile handle the event.
                (this.DataContext as SavedSettingsManageListTile).DeleteItem(item);
            }
        }

        /// <summary>
        /// Edits the button_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            Button btnClicked = sender as Button;

            Border border = btnClicked.FindName("border") as Border;
            if (border != null)
            {
                // edit clicked.
                ListBoxItem lbi = border.TemplatedParent as ListBoxItem;
                object item = lbi.Content;  // These should be saved setting object

                // let tile handle the event.
                (this.DataContext as SavedSettingsManageListTile).EditItem(item);
            }
        }

        /// <summary>
        /// Moves the up button_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void MoveUpButton_Click(object sender, RoutedEventArgs e)
        {
            Button btnClicked = sender as Button;

            Border border = btnClicked.FindName("border") as Border;
            if (border != null)
            {
                // move up clicked.
                ListBoxItem lbi = border.TemplatedParent as ListBoxItem;
                object item = lbi.Content; // These should be saved setting object

                // let tile handle the event.
                (this.DataContext as SavedSettingsManageListTile).MoveItem(item, true);
            }
        }

        /// <summary>
        /// Moves the down button_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void MoveDownButton_Click(object sender, RoutedEventArgs e)
        {
            Button btnClicked = sender as Button;

            Border border = btnClicked.FindName("border") as Border;
            if (border != null)
            {
                // move down clicked.
                ListBoxItem lbi = border.TemplatedParent as ListBoxItem;
                object item = lbi.Content;  // These should be saved setting object

                // let tile handle the event.
                (this.DataContext as SavedSettingsManageListTile).MoveItem(item, false);
            }
        }
    }
}
