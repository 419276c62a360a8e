using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Class that overrides WPF TextBlocks, and disables the tooltip unless the text is truncated.
    /// </summary>
    public class ToolTipTruncationTextBlock : TextBlock
    {
        protected override void OnToolTipOpening(System.Windows.Controls.ToolTipEventArgs e)
        {
            // With trimming off the event is left unhandled, so the tooltip always opens.
            if (this.TextTrimming != TextTrimming.None)
            {
                e.Handled = !IsTextTrimmed();
            }
        }

        private bool IsTextTrimmed()
        {      
            Typeface t = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);

            // Create the formatted text based on the properties we have.
            FormattedText ft = new FormattedText(
                this.Text,
                Thread.CurrentThread.CurrentCulture,
                FlowDirection,
                t,
                FontSize,
                Foreground,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);

            //Round the textblock's width and FormattedText's width to 4 decimal places for comparison.  Solves issue with incorrect comparisons.
            Double ftRoundedWidth = System.Math.Round(ft.Width, 4);
            Double tbRoundedActualWidth = System.Math.Round(this.ActualWidth, 4);

            // Whole lines the block's height can hold, truncated toward zero. For example, a
            // height of 40 with a line height of 16 gives 2, allowing twice the width. A height
            // under one line gives 0, so any text wider than 0 counts as trimmed.
            int lines = (int)(ActualHeight / ft.Height);

                //If the FormattedText object is larger than the textblock's actual width multiplied by the number of lines it takes up, then the textblock is trimmed
            if (ftRoundedWidth > tbRoundedActualWidth * lines)
            {
                return true;
            }

            return false;
        }
    }
}
