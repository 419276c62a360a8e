using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Button whose tooltip opens only when it has text to show.
    /// </summary>
    public class ToolTipBlankTextButton : Button
    {
        protected override void OnToolTipOpening(ToolTipEventArgs e)
        {
            ToolTip toolTip = ToolTip as ToolTip;
            object content = toolTip != null ? toolTip.Content : ToolTip;

            e.Handled = content == null || string.IsNullOrWhiteSpace(content.ToString());
        }
    }
}
