using System.Windows;
using System.Windows.Controls;

using Obrefen.Printers.Extensions.Common.View;
using VoyagerDesktopUIServices.View.Controls;
using VoyagerDesktopUIServices.View.Tiles;
using VoyagerDesktopUIServices.TextResources;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDSpinTemplate.xaml
    /// </summary>
    public partial class VDSpinTemplate : UserControl
    {
        /// <summary>
        /// the control for template
        /// </summary>
        public VDSpinTemplate()
        {
            // Builds the named parts from the XAML, including the Spin box that TemplateSpin
            // exposes.
            InitializeComponent();
        }
        /// <summary>
        /// get the TemplateSpin
        /// </summary>
        public NumericUpDownTextBox TemplateSpin { get { return Spin; } }
    }
}
