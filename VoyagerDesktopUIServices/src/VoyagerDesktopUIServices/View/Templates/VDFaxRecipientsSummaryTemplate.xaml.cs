/*
 * A fax recipient list whose per-item Edit, Delete and Save buttons each find the item's
 * RecipientElement and hand it to the matching fax service call. Each handler looks up the element
 * named border in the button's name scope, moves up to its templated ListBoxItem, and reads that
 * item's Content. The search text box selects all its text when tabbed into or while it shows the
 * placeholder.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using Obrefen.Printers.Extensions.Common.Interfaces;

namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDFaxRecipientsSummaryTemplate : UserControl
    {
        private IViewModelServices _viewModelServices;

        public VDFaxRecipientsSummaryTemplate(IViewModelServices viewModelServices)
        {
            _viewModelServices = viewModelServices;

            InitializeComponent();
        }

        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            Border bd = (sender as Button).FindName("border") as Border;

            // If no element named border is found in the button's name scope, the click does
            // nothing.
            if (null != bd)
            {
                ListBoxItem lbi = bd.TemplatedParent as ListBoxItem;
                // The as-cast gives null for content that is not a RecipientElement, and that null
                // is passed on to the service.
                RecipientElement fo = (RecipientElement)(lbi.Content as RecipientElement);

                _viewModelServices.GetFaxServices().EditFaxRecipient(fo);

            }
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            Border bd = (sender as Button).FindName("border") as Border;

            if (null != bd)
            {
                ListBoxItem lbi = bd.TemplatedParent as ListBoxItem;
                RecipientElement fo = (RecipientElement)(lbi.Content as RecipientElement);

                _viewModelServices.GetFaxServices().DeleteFaxRecipient(fo);

            }
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            Border bd = (sender as Button).FindName("border") as Border;

            if (null != bd)
            {
                ListBoxItem lbi = bd.TemplatedParent as ListBoxItem;
                RecipientElement fo = (RecipientElement)(lbi.Content as RecipientElement);

                // Same lookup as Edit and Delete; only the fax service method called differs.
                _viewModelServices.GetFaxServices().SaveFaxRecipientToPhonebook(fo);

            }
        }
        private void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.KeyboardDevice.IsKeyDown(Key.Tab))
            {
                (sender as TextBox).SelectAll();
            }
            if ((sender as TextBox).Text == TextResources.TextResources.IDS_SEARCH_WITH_ELLIPSES)
            {
                (sender as TextBox).SelectAll();
            }
        }
    }
}
