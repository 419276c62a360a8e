/*
 * A text box whose keys and mouse wheel all go through Step, which parses the text in the current
 * culture, moves it by Increment, clamps it to the range and rewrites it in "N" format. Typed
 * characters are filtered one by one in OnPreviewTextInput.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VoyagerDesktopUIServices.View.Controls
{
    /// <summary>
    /// Text box for a number that the Up and Down keys and the mouse wheel step by Increment,
    /// kept within Minimum..Maximum and shown with DecimalPlaces decimals. Only digits, the
    /// decimal separator and a leading minus sign may be typed.
    /// </summary>
    public class NumericUpDownTextBox : TextBox
    {
        /// <summary>
        /// With these defaults the range is open, steps are 1 and values are shown as whole
        /// numbers.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double), typeof(NumericUpDownTextBox), new PropertyMetadata(double.MinValue));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double), typeof(NumericUpDownTextBox), new PropertyMetadata(double.MaxValue));

        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register("Increment", typeof(double), typeof(NumericUpDownTextBox), new PropertyMetadata(1.0));

        public static readonly DependencyProperty DecimalPlacesProperty =
            DependencyProperty.Register("DecimalPlaces", typeof(int), typeof(NumericUpDownTextBox), new PropertyMetadata(0));

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public double Increment
        {
            get { return (double)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        public int DecimalPlaces
        {
            get { return (int)GetValue(DecimalPlacesProperty); }
            set { SetValue(DecimalPlacesProperty, value); }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (e.Key == Key.Up)
            {
                Step(1);
                // Handled so the arrow keys step the value instead of moving the caret.
                e.Handled = true;
            }
            else if (e.Key == Key.Down)
            {
                Step(-1);
                e.Handled = true;
            }
            else if (e.Key == Key.Space)
            {
                // Space is stopped at key level, so no space reaches the text.
                e.Handled = true;
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);

            // Without focus the wheel is left unhandled and scrolls the parent; any positive Delta
            // is one step up, whatever its size.
            if (IsKeyboardFocusWithin)
            {
                Step(e.Delta > 0 ? 1 : -1);
                e.Handled = true;
            }
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            base.OnPreviewTextInput(e);

            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            foreach (char c in e.Text)
            {
                // One bad character rejects the whole input. Example: text "12", caret at 0,
                // Minimum -5: "-" is accepted; with Minimum 0 or an existing minus it is refused.
                bool isValid = char.IsDigit(c)
                    || (DecimalPlaces > 0 && separator.IndexOf(c) >= 0 && !Text.Contains(separator))
                    || (c == '-' && Minimum < 0 && SelectionStart == 0 && !Text.Contains("-"));
                if (!isValid)
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Moves the shown value by one increment; text that is no number starts from the minimum.
        /// For example 4.5 with an increment of 0.5 steps up to "5.0" at one decimal place.
        /// </summary>
        private void Step(int direction)
        {
            double value;
            if (!double.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
            {
                // Unparsable text, such as empty, does not step: Minimum -10 gives 0 and Minimum 3
                // gives 3.
                value = Math.Max(Minimum, 0);
            }
            else
            {
                value += direction * Increment;
            }

            // If Maximum is below Minimum, Minimum wins.
            value = Math.Max(Minimum, Math.Min(Maximum, value));
            // The caret is moved to the end because replacing Text resets it.
            Text = value.ToString("N" + DecimalPlaces.ToString(), CultureInfo.CurrentCulture);
            SelectionStart = Text.Length;
        }
    }
}
