using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Base of the masked text entry templates: filters what may be typed into the entry
    /// (ValidCharacters) and hands the text to the tile on Enter.
    /// </summary>
    public abstract class PasswordTemplateBase : UserControl
    {
        /// <summary>
        /// The characters that may be typed; null allows all.
        /// </summary>
        public string ValidCharacters { get; set; }

        protected virtual void MyPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space && !IsValidText(" "))
            {
                e.Handled = true;
            }
        }

        protected virtual void MyKeyUp(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (e.Key == Key.Enter && textBox != null)
            {
                BindingExpression binding = textBox.GetBindingExpression(TextBox.TextProperty);
                if (binding != null)
                {
                    binding.UpdateSource();
                }
            }
        }

        protected virtual void TextBox_PreviewTextInput_1(object sender, TextCompositionEventArgs e)
        {
            if (!IsValidText(e.Text))
            {
                e.Handled = true;
            }
        }

        protected bool IsValidText(string text)
        {
            if (ValidCharacters == null)
            {
                return true;
            }

            foreach (char c in text)
            {
                if (ValidCharacters.IndexOf(c) < 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
