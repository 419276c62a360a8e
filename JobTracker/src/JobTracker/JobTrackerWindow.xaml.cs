using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using VoyagerDesktopUIServices.View;

namespace JobTracker
{
    /// <summary>
    /// The status window: the queue list on top, the queue's status tabs in ContentPanel, and
    /// Help, OK and Cancel below. Choosing another queue in the list tells the QueueManager,
    /// whose CurrentQueueChanged makes the app rebuild the content for that queue.
    /// </summary>
    public partial class JobTrackerWindow : MainWindowBase
    {
        private QueueManager _queueManager;

        private RelayCommand _helpCommand;
        override public RelayCommand HelpCommand
        {
            get { ObrefenDebug.Assert(_helpCommand != null); return _helpCommand; }
            set { _helpCommand = value; this.Help.Command = _helpCommand; }
        }

        private RelayCommand _okCommand;
        override public ICommand OkCommand
        {
            get { ObrefenDebug.Assert(_okCommand != null); return _okCommand; }
            set { _okCommand = value as RelayCommand; this.Ok.Command = _okCommand; }
        }

        private RelayCommand _cancelCommand;
        override public ICommand CancelCommand
        {
            get { ObrefenDebug.Assert(_cancelCommand != null); return _cancelCommand; }
            set { _cancelCommand = value as RelayCommand; this.Cancel.Command = _cancelCommand; }
        }

        private RelayCommand _closeCommand;
        override public ICommand CloseCommand
        {
            get { ObrefenDebug.Assert(_closeCommand != null); return _closeCommand; }
            // Not bound to any button; it runs when the window is closing.
            set { _closeCommand = value as RelayCommand; }
        }

        private RelayCommand _initializedCommand;
        override public ICommand InitializedCommand
        {
            get { ObrefenDebug.Assert(_initializedCommand != null); return _initializedCommand; }
            set { _initializedCommand = value as RelayCommand; }
        }

        public string HelpButtonSource { get; private set; }

        public JobTrackerWindow(QueueManager queueManager)
        {
            this.InitializeComponent();
            this.Width = VDConstants.JOB_TRACKER_WINDOW_WIDTH;
            this.WindowGrid.DataContext = this;

            // Later enumerations may add queues from other threads.
            _queueManager = queueManager;
            BindingOperations.EnableCollectionSynchronization(_queueManager.QueueNames, _queueManager.QueueNames);
            this.QueueComboBox.ItemsSource = _queueManager.QueueNames;
            this.QueueComboBox.SelectedItem = _queueManager.CurrentQueueName;

            // Handled here rather than in Initialize, which runs again for every queue shown.
            this.Closing += new System.ComponentModel.CancelEventHandler(JobTrackerWindow_Closing);
            this.ContentRendered += new EventHandler(JobTrackerWindow_ContentRendered);
        }

        public override Panel GetContentPanel()
        {
            return ContentPanel;
        }

        /// <summary>
        /// Clears the last queue's content before the content of the next one is built.
        /// </summary>
        public void ResetForNewQueue()
        {
            ContentPanel.Children.Clear();
        }

        public void SetImages(IViewModelServices viewModelServices)
        {
            HelpButtonSource = viewModelServices.GetImageUtility().GetImageSource("/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png", "UI_Help");
        }

        #region MainWindowBase overrides

        public override void Initialize(IActionHandler actionCenter, IViewModelServices viewModelServices)
        {
            if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
        }

        public override void SetParent(IntPtr windowParent)
        {
            var wndHelper = new System.Windows.Interop.WindowInteropHelper(this);
            wndHelper.Owner = windowParent;
        }

        public override void ShowWindow()
        {
            this.Show();
        }

        public override void HideWindow()
        {
            this.Hide();
        }

        public override void SetWindowTitle(string sTitle)
        {
            this.Title = sTitle;
        }

        #endregion

        #region Window Events
        private void JobTrackerWindow_ContentRendered(object sender, EventArgs e)
        {
            if (_initializedCommand != null)
            {
                _initializedCommand.Execute(null);
            }
        }

        private void JobTrackerWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _closeCommand.Execute(null);
        }

        private void QueueComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Before the constructor has set the list, there is no queue manager yet.
            if (_queueManager != null)
            {
                _queueManager.CurrentQueueName = this.QueueComboBox.SelectedItem as string;
            }
        }
        #endregion
    }
}
