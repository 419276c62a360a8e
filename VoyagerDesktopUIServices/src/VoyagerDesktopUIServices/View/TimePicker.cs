using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Text box for a time of day, shown as hours and minutes (hh:mm, 24 hour). Typed text is read
    /// on Enter or when the box loses focus; Up and Down step the hour when the caret is in the
    /// hours and the minute otherwise.
    /// </summary>
    public class TimePicker : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(TimeSpan), typeof(TimePicker),
                new FrameworkPropertyMetadata(TimeSpan.Zero, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public TimePicker()
        {
            MaxLength = 5;
            ShowValue();
        }

        public TimeSpan Value
        {
            get { return (TimeSpan)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimePicker)d).ShowValue();
        }

        private void ShowValue()
        {
            Text = Value.ToString(@"hh\:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Text that is no time of day, such as "25:00", is replaced by the current value.
        /// </summary>
        private void ReadText()
        {
            TimeSpan time;
            if (TimeSpan.TryParseExact(Text, new[] { @"h\:mm", @"hh\:mm", @"hhmm" }, CultureInfo.InvariantCulture, out time) && time < TimeSpan.FromDays(1))
            {
                Value = time;
            }
            ShowValue();
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            ReadText();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (e.Key == Key.Enter)
            {
                ReadText();
                e.Handled = true;
            }
            else if (e.Key == Key.Up || e.Key == Key.Down)
            {
                int caret = CaretIndex;
                TimeSpan step = caret <= 2 ? TimeSpan.FromHours(1) : TimeSpan.FromMinutes(1);
                TimeSpan time = Value + (e.Key == Key.Up ? step : step.Negate());

                // The time wraps round midnight: 23:59 steps up to 00:00.
                Value = new TimeSpan(0, ((int)time.TotalMinutes % 1440 + 1440) % 1440, 0);
                CaretIndex = caret;
                e.Handled = true;
            }
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            base.OnPreviewTextInput(e);

            foreach (char c in e.Text)
            {
                if (!char.IsDigit(c) && c != ':')
                {
                    e.Handled = true;
                }
            }
        }
    }
}
