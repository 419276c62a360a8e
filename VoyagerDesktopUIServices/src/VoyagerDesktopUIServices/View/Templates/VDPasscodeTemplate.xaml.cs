/*
 * Code-behind for a passcode entry control. Key presses in the password boxes are limited to
 * digits from the top row or the keypad plus a few editing and navigation keys, and input is
 * blocked while Shift is the only modifier or an Alt key is down. Existing text is selected when a
 * box is reached by Tab, or when Passcode already has focus at load. Alt state is tracked in the
 * static flag, which PreviewKeyDown sets and KeyUp clears.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDPasscodeTemplate.xaml
    /// </summary>
    public partial class VDPasscodeTemplate : UserControl
    {
        /// <summary>
        /// Shared by every instance and both password boxes, because the field is static; it is set
        /// when either Alt key goes down and cleared when an Alt key comes up or is no longer held.
        /// </summary>
        static private bool AltGrIsPressed { get; set; }

        /// <summary>
        /// the control for template
        /// </summary>
        public VDPasscodeTemplate()
        {
            InitializeComponent();
            // The handler runs after the control has loaded, when focus can be checked.
            this.Loaded += VDPasscodeTemplate_Loaded;
        }

        private void VDPasscodeTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            // Text is selected at load only if Passcode is already focused; otherwise it stays as
            // it is.
            if (Passcode.IsFocused)
                Passcode.SelectAll();
        }


        private void Passcode_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing either Alt key clears the shared flag.
            if (((e.Key == Key.LeftAlt) || (e.Key == Key.RightAlt)))
                AltGrIsPressed = false;
        }

        private void Passcode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // If an Alt release was missed, for example because its key-up reached another
            // element, the stale flag is cleared here before the current key is judged.
            if (AltGrIsPressed && !Keyboard.IsKeyDown(Key.LeftAlt) && !Keyboard.IsKeyDown(Key.RightAlt))
                AltGrIsPressed = false;

            // This happens after the stale check, so pressing Alt sets the flag and the Alt key
            // itself is then blocked below.
            if (((e.Key == Key.LeftAlt) || (e.Key == Key.RightAlt)))
                AltGrIsPressed = true;

            // Modifiers equals Shift only when Shift is the sole modifier, so Shift plus a digit
            // is rejected. Shift combined with Ctrl does not match this check.
            if (((Keyboard.Modifiers == ModifierKeys.Shift) || (AltGrIsPressed == true)))
                e.Handled = true;

            if (!e.Handled)
            {
                // D0 to D9 and NumPad0 to NumPad9 are contiguous runs in the Key enum, so these
                // two range checks let every digit key through.
                if (((e.Key < Key.D0) || (e.Key > Key.D9)))
                {
                    if (((e.Key < Key.NumPad0) || (e.Key > Key.NumPad9)))
                    {
                        switch (e.Key)
                        {
                            // Only the listed keys pass. Every other key, including letters, space
                            // and Ctrl+V (its key is V), is marked handled and dropped.
                            case Key.Tab: break;
                            case Key.Back: break;
                            case Key.Return: break;
                            case Key.End: break;
                            case Key.Home: break;
                            case Key.Left: break;
                            case Key.Right: break;
                            case Key.Delete: break;

                            default: e.Handled = true; break;
                        }
                    }
                }
            }
        }

        private void Passcode_GotKeyboardFocus_1(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Text is selected only when focus arrives with Tab held, so a mouse click places the
            // caret normally.
            if ((e.KeyboardDevice.IsKeyDown(Key.Tab) == true))
                (sender as PasswordBox).SelectAll();
        }

        private void PasscodeConfirmation_GotKeyboardFocus_1(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The confirmation box follows the same Tab-only selection rule.
            if ((e.KeyboardDevice.IsKeyDown(Key.Tab) == true))
                (sender as PasswordBox).SelectAll();
        }
    }
}
