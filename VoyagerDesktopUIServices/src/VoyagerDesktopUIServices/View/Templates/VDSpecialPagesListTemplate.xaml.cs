/*
 * Code-behind for a special-pages list template whose rows carry edit, remove, move-up and
 * move-down buttons. At construction it picks icon image paths for the current contrast settings
 * and exposes them through properties with private setters. Each button handler walks from the
 * clicked button to its row's ListBoxItem, takes the row's SpecialPagesDisplayItem, and forwards
 * it to the matching method of the SpecialPagesListTile held in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using VoyagerDesktopUIServices.View.Tiles;
using Obrefen.Printers.Extensions.Common.View;
using System.Windows.Media;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDSpecialPagesListTemplate.xaml
    /// </summary>
    public partial class VDSpecialPagesListTemplate : UserControl
    {
        public VDSpecialPagesListTemplate()
        {
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// These relative paths are set once in Initialize during construction and raise no change
        /// notification if reassigned.
        /// </summary>
        public string RemoveButtonImgSource {get; private set;}
        public string EditButtonImgSource {get; private set;}
        public string UpArrowButtonImgSource {get; private set;}
        public string DownArrowButtonImgSource {get; private set;}

        private void Initialize()
        {
            // There are three outcomes. High contrast with a non-white window colour gets the
            // FFFFFF-suffixed icons. High contrast with a white window, and normal contrast, both
            // get the 000000-suffixed icons.
            if (SystemParameters.HighContrast)
            {
                // Only R, G and B are compared and alpha is ignored, so a window colour of (0,0,0)
                // takes the first branch and (255,255,255) takes the second.
                Color systemWindowColor = SystemColors.WindowColor;

                // If WindowColor is white then we're using the default color scheme, don't change anything
                if (systemWindowColor.R != 255 || systemWindowColor.G != 255 || systemWindowColor.B != 255)
                {
                    RemoveButtonImgSource = @"..\..\images\UI_Buttons_16_Remove_FFFFFF.png";
                    EditButtonImgSource = @"..\..\images\UI_Buttons_16_Edit_FFFFFF.png";
                    UpArrowButtonImgSource = @"..\..\images\UI_Element_UpArrow_FFFFFF.png";
                    DownArrowButtonImgSource = @"..\..\images\UI_Element_DownArrow_FFFFFF.png";
                }
                else
                {
                    RemoveButtonImgSource = @"..\..\images\UI_Buttons_16_Remove_000000.png";
                    EditButtonImgSource = @"..\..\images\UI_Buttons_16_Edit_000000.png";
                    UpArrowButtonImgSource = @"..\..\images\UI_Element_UpArrow_000000.png";
                    DownArrowButtonImgSource = @"..\..\images\UI_Element_DownArrow_000000.png";
                }
            }
            else
            {
                // Normal contrast reuses exactly the paths of the white high-contrast case.
                RemoveButtonImgSource = @"..\..\images\UI_Buttons_16_Remove_000000.png";
                EditButtonImgSource = @"..\..\images\UI_Buttons_16_Edit_000000.png";
                UpArrowButtonImgSource = @"..\..\images\UI_Element_UpArrow_000000.png";
                DownArrowButtonImgSource = @"..\..\images\UI_Element_DownArrow_000000.png";
            }
        }

        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            // If no element named border is found from the button, the click does nothing.
            Border border = (sender as Button).FindName("border") as Border;
            if (border != null)
            {
                // The border's TemplatedParent is expected to be the row's ListBoxItem, whose
                // Content is the data item handed on to the tile.
                ListBoxItem lbi = border.TemplatedParent as ListBoxItem;
                SpecialPagesDisplayItem spdi = lbi.Content as SpecialPagesDisplayItem;
                (DataContext as SpecialPagesListTile).Edit_Button_Click(spdi);
            }
        }

        /// <summary>
        /// Uses the same row lookup as EditButton_Click, forwarding to Delete_Button_Click.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            Border border = (sender as Button).FindName("border") as Border;
            if (border != null)
            {
                ListBoxItem lbi = border.TemplatedParent as ListBoxItem;
                SpecialPagesDisplayItem spdi = lbi.Content as SpecialPagesDisplayItem;
                (DataContext as SpecialPagesListTile).Delete_Button_Click(spdi);
            }
        }

        /// <summary>
        /// Uses the same row lookup, forwarding to MoveUp_Button_Click.
        /// </summary>
        private void MoveUpButton_Click(object sender, RoutedEventArgs e)
        {
            Border border = (sender as Button).FindName("border") as Border;
            if (border != null)
            {
                ListBoxItem lbi = border.TemplatedParent as ListBoxItem;
                SpecialPagesDisplayItem spdi = lbi.Content as SpecialPagesDisplayItem;
                (DataContext as SpecialPagesListTile).MoveUp_Button_Click(spdi);
            }
        }

        /// <summary>
        /// Uses the same row lookup, forwarding to MoveDown_Button_Click.
        /// </summary>
        private void MoveDownButton_Click(object sender, RoutedEventArgs e)
        {
            Border border = (sender as Button).FindName("border") as Border;
            if (border != null)
            {
                ListBoxItem lbi = border.TemplatedParent as ListBoxItem;
                SpecialPagesDisplayItem spdi = lbi.Content as SpecialPagesDisplayItem;
                (DataContext as SpecialPagesListTile).MoveDown_Button_Click(spdi);
            }
        }
    }
}
