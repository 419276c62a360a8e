using System.Windows;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Shown while the eSolutions web link is being launched; closing it cancels the launch.
    /// </summary>
    public partial class SmarteSolutionsProgressDlg : Window
    {
        public SmarteSolutionsProgressDlg()
        {
            InitializeComponent();
        }
    }
}
