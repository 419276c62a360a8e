/*
 * Rebuilds the job list from the bidi utility when the UI is built, on every queue-data change,
 * and after a successful delete. Each rebuild makes a fresh list: the queued jobs followed by the
 * completed ones, but only when the status reports data. It marks the last job and assigns the
 * list through Jobs. The setter announces the list and both empty-message properties. Change
 * events are moved onto the control's dispatcher before rebuilding.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The printer's job queue as the bidi utility reports it: the waiting and printing jobs, then
    /// the completed ones, refreshed when the queue data changes. A job the user may delete has a
    /// delete button.
    /// </summary>
    class JobQueueTile : TileBase, ITile
    {
        private VDJobQueueTemplate _control;
        /// <summary>
        /// Replaced as a whole rather than changed in place; a List raises no change events of its
        /// own, so only the Jobs notification updates the bindings.
        /// </summary>
        private List<JobData> _jobs = new List<JobData>();

        public JobQueueTile(IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
        }

        public List<JobData> Jobs
        {
            get { return _jobs; }
            private set
            {
                _jobs = value;
                OnPropertyChanged("Jobs");
                // EmptyMessage and its visibility depend on the status read during the same
                // rebuild, so they are announced together with the list.
                OnPropertyChanged("EmptyMessage");
                OnPropertyChanged("EmptyMessageVisibility");
            }
        }

        /// <summary>
        /// Shown instead of the list while the queue is not known or not supported.
        /// </summary>
        public string EmptyMessage
        {
            get
            {
                // Example: waiting gives the retrieving text, unsupported gives the not-supported
                // text, and having data gives an empty string, which hides the message even when
                // the list is empty.
                switch (_viewModelServices.GetBidiUtility().JobQueueDataStatus)
                {
                    case BidiUtility.JobQueueStatus.WAITING_FOR_JOB_QUEUE_DATA:
                        return TextResources.TextResources.IDS_RETRIEVING_STATUS;
                    case BidiUtility.JobQueueStatus.JOB_QUEUE_DATA_UNSUPPORTED:
                        return TextResources.TextResources.IDS_NOT_SUPPORTED;
                    default:
                        return "";
                }
            }
        }

        public Visibility EmptyMessageVisibility
        {
            get { return EmptyMessage.Length > 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public void BuildUI()
        {
            _control = new VDJobQueueTemplate();
            _control.DataContext = this;
            _panel.Children.Add(_control);

            // Subscribed after the control exists, because the handler uses the control's
            // dispatcher; the first fill follows at once.
            _viewModelServices.GetBidiUtility().JobQueueDataChanged += JobQueueDataChanged;
            UpdateJobs();
        }

        private void JobQueueDataChanged(object sender, EventArgs e)
        {
            // The bidi utility reports from its own thread.
            _control.Dispatcher.BeginInvoke(new Action(UpdateJobs));
        }

        private void UpdateJobs()
        {
            List<JobData> jobs = new List<JobData>();
            BidiUtility bidiUtility = _viewModelServices.GetBidiUtility();

            if (bidiUtility.JobQueueDataStatus == BidiUtility.JobQueueStatus.HAS_JOB_QUEUE_DATA)
            {
                // A null queue or completed list counts as empty.
                jobs.AddRange(bidiUtility.GetJobQueue() ?? new List<JobData>());
                jobs.AddRange(bidiUtility.GetCompletedJobs() ?? new List<JobData>());
            }

            if (jobs.Count > 0)
            {
                // Only the final job of the new list is marked; example: with three jobs, index 2.
                // An empty list marks nothing.
                jobs[jobs.Count - 1].IsLast = true;
            }
            Jobs = jobs;
        }

        public void DeleteJob(JobData job)
        {
            // The id is passed as a string; the list is rebuilt only when the utility reports
            // success, otherwise it waits for the next data change.
            if (_viewModelServices.GetBidiUtility().DeleteJob(job.JobId.ToString()))
            {
                UpdateJobs();
            }
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (_control != null)
            {
                _control.Visibility = IsHidden ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            if (_control != null)
            {
                _control.IsEnabled = IsEnabled;
            }
        }
    }
}
