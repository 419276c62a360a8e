/*
 * Code-behind for a user control whose layout is loaded from markup, and which opens an external
 * web page when the user clicks its link.
 */
namespace VoyagerDesktopUIServices.View.Templates
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VDEarthSmartTemplate.xaml
    /// </summary>
    public partial class VDEarthSmartTemplate : UserControl
    {
        public VDEarthSmartTemplate()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Each click starts a new launch of the page; nothing tracks whether one is already open.
        /// </summary>
        private void WantToKnowMore_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://go.microsoft.com/fwlink/?LinkID=146757");
        }
    }
}
