/*
 * Code-behind for a second check box user control: the constructor only loads its XAML markup and
 * named elements, and its look and behaviour are defined there.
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
    public partial class VDFancyCheckBoxTemplate : UserControl
    {
        public VDFancyCheckBoxTemplate()
        {
            InitializeComponent();
        }
    }
}
