/*
 * A user control built from XAML that holds an option button; GetButton hands callers the
 * OptionButton element named in that markup.
 */
using System.Windows;
using System.Windows.Controls;

using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;


namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDOptionButtonTemplate : UserControl
    {
        public VDOptionButtonTemplate()
        {
            InitializeComponent();
        }

        public Button GetButton()
        {
            return OptionButton;
        }
    }
}
