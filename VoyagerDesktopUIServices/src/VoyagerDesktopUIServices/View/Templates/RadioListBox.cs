using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// List box drawn as a group of radio buttons: the selected item is the checked button. The
    /// item template (in the radio template's XAML) reads the margins and the action command from
    /// here.
    /// </summary>
    public class RadioListBox : ListBox
    {
        public static readonly DependencyProperty ButtonMarginProperty =
            DependencyProperty.Register("ButtonMargin", typeof(Thickness), typeof(RadioListBox));

        public static readonly DependencyProperty ImageMarginProperty =
            DependencyProperty.Register("ImageMargin", typeof(Thickness), typeof(RadioListBox));

        public static readonly DependencyProperty ActionButtonCommandProperty =
            DependencyProperty.Register("ActionButtonCommand", typeof(ICommand), typeof(RadioListBox));

        private bool _isTransparent;

        public RadioListBox()
        {
            SelectionMode = SelectionMode.Single;
            BorderThickness = new Thickness(0);
        }

        public Thickness ButtonMargin
        {
            get { return (Thickness)GetValue(ButtonMarginProperty); }
            set { SetValue(ButtonMarginProperty, value); }
        }

        public Thickness ImageMargin
        {
            get { return (Thickness)GetValue(ImageMarginProperty); }
            set { SetValue(ImageMarginProperty, value); }
        }

        public ICommand ActionButtonCommand
        {
            get { return (ICommand)GetValue(ActionButtonCommandProperty); }
        }

        /// <summary>
        /// A transparent list lets the background of the panel behind it show through.
        /// </summary>
        public bool IsTransparent
        {
            get { return _isTransparent; }
            set
            {
                _isTransparent = value;
                if (value)
                {
                    Background = Brushes.Transparent;
                }
                else
                {
                    ClearValue(BackgroundProperty);
                }
            }
        }

        public void SetSelectedItem(object item)
        {
            SelectedItem = item;
        }

        /// <summary>
        /// The command of the button beside an option that carries an action.
        /// </summary>
        public void SetActionButtonCommand(ICommand command)
        {
            SetValue(ActionButtonCommandProperty, command);
        }
    }
}
