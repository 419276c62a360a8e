namespace VoyagerDesktopUIServices.View.Templates
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VDPopupTextBoxTemplate.xaml
    /// </summary>
    public partial class VDPopupTextBoxTemplate : PasswordTemplateBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VDPopupTextBoxTemplate" /> class.
        /// </summary>
        public VDPopupTextBoxTemplate()
        {
            // Loaded is hooked after InitializeComponent so TextBox already exists when the
            // handler runs.
            this.InitializeComponent();
            this.Loaded += this.VDPopupTextBoxTemplate_Loaded;
        }

        /// <summary>
        /// Called when the text box loads.
        /// </summary>
        /// <param name="sender">The text box.</param>
        /// <param name="e">A RoutedEventArgs instance.</param>
        private void VDPopupTextBoxTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            // Covers focus given before load, when selecting on focus alone would not have taken
            // effect.
            if (this.TextBox.IsFocused)
            {
                this.TextBox.SelectAll();
            }
        }

        /// <summary>
        /// Event handler to select all text when clicked.  This will not select all text when clicked directly.
        /// Rather, it will select all after the text box already has the focus.  This is similar when tabbing between
        /// text controls.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event data.</param>
        private void TextBox_GotKeyboardFocus_1(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // Check to prevent random mouse clicks highlighting
            if (System.Windows.Input.Mouse.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
            {
                // Selection is queued on the dispatcher so it runs after the focus change
                // completes; selecting inside the focus event can be undone by the input that
                // follows.
                this.Dispatcher.BeginInvoke((System.Action)(() =>
                {
                    // The null check guards the queued call, which runs later than this handler.
                    if (this.TextBox != null)
                    {
                        this.TextBox.SelectAll();
                    }
                }), System.Windows.Threading.DispatcherPriority.Send);
            }
        }
    }
}
