/*
 * Copies a bound string into a password box and the box's typed text back into the bound string.
 * The private IsUpdatingPassword flag marks writes coming from the box so they are not copied back
 * into it.
 */
using System.Windows;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Lets a password box's text be bound: BoundPassword follows the box's password both ways.
    /// (PasswordBox.Password is no dependency property, so it cannot be bound itself.)
    /// </summary>
    public static class PasswordBoxAssistant
    {
        /// <summary>
        /// The box's PasswordChanged is hooked only in OnBoundPasswordChanged, so a box reports
        /// typing once BoundPassword has changed from its empty default.
        /// </summary>
        public static readonly DependencyProperty BoundPassword =
            DependencyProperty.RegisterAttached("BoundPassword", typeof(string), typeof(PasswordBoxAssistant),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnBoundPasswordChanged));

        private static readonly DependencyProperty IsUpdatingPassword =
            DependencyProperty.RegisterAttached("IsUpdatingPassword", typeof(bool), typeof(PasswordBoxAssistant), new PropertyMetadata(false));

        public static string GetBoundPassword(DependencyObject d)
        {
            return (string)d.GetValue(BoundPassword);
        }

        public static void SetBoundPassword(DependencyObject d, string value)
        {
            d.SetValue(BoundPassword, value);
        }

        private static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PasswordBox box = d as PasswordBox;
            if (box == null)
            {
                return;
            }

            // Removed and re-added so the handler stays attached once and does not fire on the
            // Password write below.
            box.PasswordChanged -= PasswordBox_PasswordChanged;
            if (!(bool)box.GetValue(IsUpdatingPassword))
            {
                // A null bound value becomes an empty password.
                box.Password = (string)e.NewValue ?? string.Empty;
            }
            box.PasswordChanged += PasswordBox_PasswordChanged;
        }

        private static void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox box = (PasswordBox)sender;
            // The flag makes OnBoundPasswordChanged skip writing the same text back into the box.
            box.SetValue(IsUpdatingPassword, true);
            SetBoundPassword(box, box.Password);
            box.SetValue(IsUpdatingPassword, false);
        }
    }
}
