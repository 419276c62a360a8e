/*
 * Code-behind for a combo box template: the constructor loads its XAML and hands the named
 * ComboBox element to the TheComboBox property inherited from ComboTemplateBase.
 */
using System.Windows;
using System.Windows.Controls;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDComboTemplate : ComboTemplateBase
    {
        public VDComboTemplate()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates the ComboBox element; before that
            // call the field is still null.
            TheComboBox = ComboBox;
        }
    }
}
