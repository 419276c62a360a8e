using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Base of the text edit templates. A template names its text box in PrimaryControl and
    /// TextBoxControl; the base filters what may be typed there (ValidCharacters, and for numeric
    /// edits the MinValue..MaxValue range) and hands the text to the tile on Enter.
    /// </summary>
    public abstract class TextEditTemplateBase : UserControl
    {
        public TextEditTemplateBase()
        {
            Loaded += VDTextEditTemplate_Loaded;
        }

        /// <summary>
        /// The control that takes the keyboard input (the text box, or the password box of the
        /// obscured templates).
        /// </summary>
        public Control PrimaryControl { get; set; }

        public TextBox TextBoxControl { get; set; }

        /// <summary>
        /// The characters that may be typed; null allows all.
        /// </summary>
        public string ValidCharacters { get; set; }

        /// <summary>
        /// The display string of the tile's default value, offered by the templates with a menu.
        /// </summary>
        public string DefaultValue { get; set; }

        public bool IsNumbersOnly { get; set; }

        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public virtual void OnIsEnabledChanged(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }

        protected virtual void VDTextEditTemplate_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// A space raises no text input event, so it is filtered here.
        /// </summary>
        protected virtual void MyPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space && !IsValidText(" "))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enter commits the text to the tile at once instead of on focus loss.
        /// </summary>
        protected virtual void MyKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && TextBoxControl != null)
            {
                BindingExpression binding = TextBoxControl.GetBindingExpression(TextBox.TextProperty);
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
                return;
            }

            // A numeric edit may not grow past the maximum: with a maximum of 999, typing a fourth
            // digit is refused.
            TextBox textBox = sender as TextBox;
            if (IsNumbersOnly && textBox != null)
            {
                string newText = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, e.Text);
                long value;
                if (!long.TryParse(newText, NumberStyles.None, CultureInfo.InvariantCulture, out value) || value > MaxValue)
                {
                    e.Handled = true;
                }
            }
        }

        protected virtual void TextBox_GotKeyboardFocus_1(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null && Mouse.LeftButton != MouseButtonState.Pressed)
            {
                textBox.SelectAll();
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
