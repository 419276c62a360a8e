/*
 * Code-behind for a status user control with no logic of its own; the constructor only loads the
 * markup, which supplies all content.
 */
namespace VoyagerDesktopUIServices.View.Templates
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VDExtendedStatusTemplate.xaml
    /// </summary>
    public partial class VDExtendedStatusTemplate : UserControl
    {
        public VDExtendedStatusTemplate()
        {
            this.InitializeComponent();
        }
    }
}
