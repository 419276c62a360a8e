/*
 * Code-behind for a user control with no logic of its own; the constructor only loads the markup
 * that defines all of its content.
 */
namespace VoyagerDesktopUIServices.View.Templates
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VDMultiLayerImageTemplate.xaml
    /// </summary>
    public partial class VDMultiLayerImageTemplate : UserControl
    {
        public VDMultiLayerImageTemplate()
        {
            this.InitializeComponent();
        }
    }
}
