/*
 * A user control that shows a required message laid out in XAML; its constructor only builds that
 * content and adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDRequiredMessageTemplate.xaml
    /// </summary>
    public partial class VDRequiredMessageTemplate : UserControl
    {
        public VDRequiredMessageTemplate()
        {
            InitializeComponent();
        }
    }
}
