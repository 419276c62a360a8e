using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Class that overrides WPF Buttons, and disables the tooltip unless the text is truncated.
    /// </summary>
    public class ToolTipTruncationButton : Button
    {
        /// <summary>
        /// Marking the event handled cancels the tooltip. It opens only when at least one visible,
        /// trimming-enabled TextBlock in this button's visual tree measures wider than its actual
        /// width.
        /// </summary>
        protected override void OnToolTipOpening(ToolTipEventArgs e)
        {
            //Get all of the children of the Button
            List<TextBlock> myChildren = AllChildren<TextBlock>(this);

            Boolean IsTruncated = false;
            if (myChildren != null)
            {
                //Evaluate if any of the children are truncated.
                foreach (TextBlock t in myChildren)
                {
                    // Text blocks that are hidden or collapsed are skipped, even if their text
                    // would not fit.
                    if (t.Visibility == Visibility.Visible)
                    {
                        if (t.TextTrimming != TextTrimming.None)
                        {
                            // The || short-circuits, so once one block is found trimmed the rest
                            // are not measured.
                            IsTruncated = IsTruncated || IsTextTrimmed(t);
                        }
                    }
                }
            }

            //A workaround for the tooltip not refreshing after the calls to this method.  To refresh, the content is null'ed then re-set.
            Button myButton = e.Source as Button;
            if (myButton != null)
            {
                ToolTip myToolTip = myButton.ToolTip as ToolTip;
                if (myToolTip != null)
                {
                    object myContent = myToolTip.Content;
                    // The same content object is put back. Only the change to null and back
                    // matters here.
                    myToolTip.Content = null;
                    myToolTip.Content = myContent;
                }
            }

            //if no children are truncated, don't show the tooltip.
            e.Handled = !IsTruncated;
        }

        /// <summary>
        /// Depth-first walk of the realized visual tree, in child order. A child rejected by
        /// whereFunction is skipped together with its whole subtree. Returns an empty list for a
        /// leaf and null only for a null parent.
        /// </summary>
        public List<T> AllChildren<T>(FrameworkElement parent, Func<DependencyObject, bool> whereFunction = null) where T : class
        {
            if (parent == null)
                return null;
            List<T> allchilds = new List<T>();
            int childCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (whereFunction != null && whereFunction(child) == false)
                    continue;

                //add the control itself
                if (child is T)
                    allchilds.Add(child as T);
                //add children
                if (child is FrameworkElement)
                    allchilds.AddRange(AllChildren<T>(child as FrameworkElement, whereFunction));
            }
            return allchilds;
        }

        /// <summary>
        /// Method to determine if a textblock is trimmed.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private Boolean IsTextTrimmed(TextBlock t)
        {
            //Create a Typeface object based on the textblock's properties
            Typeface t1 = new Typeface(t.FontFamily, t.FontStyle, t.FontWeight, t.FontStretch);

            //Create a FormattedText object based on the textblock and the typeFace objects.
            FormattedText ft = new FormattedText(t.Text, Thread.CurrentThread.CurrentCulture, t.FlowDirection, t1, t.FontSize, t.Foreground, VisualTreeHelper.GetDpi(this).PixelsPerDip);

            //Round the textblock's width and FormattedText's width to 4 decimal places for comparison.  Solves issue with incorrect comparisons.
            Double ftRoundedWidth = Math.Round(ft.Width, 4);
            // ActualWidth is 0 before layout, so any text with a width above 0 counts as trimmed
            // then. The text is measured as one unbounded line, so wrapped text is compared
            // against a single line's width.
            Double tbRoundedActualWidth = Math.Round(t.ActualWidth, 4);

            //If the FormattedText object is larger than the textblock's actual width, then the textblock is trimmed
            if (ftRoundedWidth > tbRoundedActualWidth)
            {
                return true;
            }
            return false;
        }
    }
}
