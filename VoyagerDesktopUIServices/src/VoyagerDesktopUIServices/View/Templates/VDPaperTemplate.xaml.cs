/*
 * Code-behind for a user control whose only logic is loading its XAML layout in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.TextResources;

namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDPaperTemplate : UserControl
    {
        public VDPaperTemplate()
        {
            InitializeComponent();
        }
    }
}
