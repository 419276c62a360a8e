using System.Windows;
using System.Windows.Controls;

using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDRadioTemplate.xaml
    /// </summary>
    public partial class VDRadioTemplate : UserControl
    {
        /// <summary>
        /// the control for template
        /// </summary>
        public VDRadioTemplate()
        {
            // All content and behaviour comes from the XAML; there is no code-behind logic.
            InitializeComponent();
        }
    
    }
}
