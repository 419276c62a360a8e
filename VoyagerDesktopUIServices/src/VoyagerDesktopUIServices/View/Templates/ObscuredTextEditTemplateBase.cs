using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Base of the password edit templates: the password box feeds the text box that the tile
    /// binds, and the reveal image shows the typed text while it is held down. A password that was
    /// stored before the template opened is never revealed, until the field is cleared.
    /// </summary>
    public abstract class ObscuredTextEditTemplateBase : TextEditTemplateBase
    {
        private bool _restrictReveal;
        private bool _isUpdatingPassword;

        public ObscuredTextEditTemplateBase(bool restrictReveal)
        {
            _restrictReveal = restrictReveal;
        }

        public PasswordBox PasswordBoxControl { get; set; }

        public Image RevealButtonImageControl { get; set; }

        public Rectangle ImageBackgroundControl { get; set; }

        public void AllowPasswordReveal()
        {
            _restrictReveal = false;
        }

        protected override void VDTextEditTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            base.VDTextEditTemplate_Loaded(sender, e);

            // The stored text is shown as the password's dots; a later change of the bound text
            // (a reset to the default) is copied the same way.
            if (TextBoxControl != null && PasswordBoxControl != null)
            {
                CopyTextToPassword();
                TextBoxControl.TextChanged -= TextBoxControl_TextChanged;
                TextBoxControl.TextChanged += TextBoxControl_TextChanged;
            }
        }

        private void TextBoxControl_TextChanged(object sender, TextChangedEventArgs e)
        {
            CopyTextToPassword();
        }

        private void CopyTextToPassword()
        {
            if (!_isUpdatingPassword && PasswordBoxControl.Password != TextBoxControl.Text)
            {
                _isUpdatingPassword = true;
                PasswordBoxControl.Password = TextBoxControl.Text ?? "";
                _isUpdatingPassword = false;
            }
        }

        protected virtual void PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (_isUpdatingPassword || TextBoxControl == null)
            {
                return;
            }

            _isUpdatingPassword = true;
            TextBoxControl.Text = PasswordBoxControl.Password;
            // The password box has no binding, so the typed text is handed to the tile here.
            var binding = TextBoxControl.GetBindingExpression(TextBox.TextProperty);
            if (binding != null)
            {
                binding.UpdateSource();
            }
            _isUpdatingPassword = false;

            if (PasswordBoxControl.Password.Length == 0)
            {
                AllowPasswordReveal();
            }
        }

        /// <summary>
        /// Pressing the reveal image swaps the password box for the text box; releasing it or
        /// leaving it swaps them back.
        /// </summary>
        protected virtual void RevealButtonAction(object sender, MouseEventArgs e)
        {
            if (TextBoxControl == null || PasswordBoxControl == null)
            {
                return;
            }

            bool reveal = !_restrictReveal && e.RoutedEvent == UIElement.MouseLeftButtonDownEvent;

            TextBoxControl.Visibility = reveal ? Visibility.Visible : Visibility.Collapsed;
            PasswordBoxControl.Visibility = reveal ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
