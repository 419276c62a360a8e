/*
 * Code-behind for a popup combo template that, once its XAML is built, hands the named ComboBox to
 * the base class.
 */
using System.Windows;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Interaction logic for VDPopupComboTemplate.xaml
    /// </summary>
    public partial class VDPopupComboTemplate : ComboTemplateBase
    {
        public VDPopupComboTemplate()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates the named ComboBox element.
            TheComboBox = ComboBox;
        }
    }
}
