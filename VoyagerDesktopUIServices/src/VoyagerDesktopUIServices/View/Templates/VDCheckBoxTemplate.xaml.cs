/*
 * Code-behind for a check box user control: the constructor only loads its XAML markup and the
 * named elements, and all layout and behaviour live in that markup.
 */
using System.Windows;
using System.Windows.Controls;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.TextResources;

namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDCheckBoxTemplate : UserControl
    {
        public VDCheckBoxTemplate()
        {
            InitializeComponent();
        }
    }
}
