using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.ViewModel;
using VoyagerDesktopUIServices.View.Tiles;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// The printer's job queue, one row per job with its status picture, name, copies, status and
    /// time, and a delete button where the job may be deleted.
    /// </summary>
    public partial class VDJobQueueTemplate : UserControl
    {
        public VDJobQueueTemplate()
        {
            InitializeComponent();
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            JobData job = (sender as Button).DataContext as JobData;
            if (job != null)
            {
                (DataContext as JobQueueTile).DeleteJob(job);
            }
        }
    }
}
