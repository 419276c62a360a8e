/*
 * A popup window tied to one print job. The constructor starts a two-second System.Timers.Timer
 * that reopens the print server and queue on each tick; when the job is missing, deleted or being
 * deleted, it queues CancelApp onto the dispatcher, which runs the Cancel command. Callers inject
 * commands through the overridden properties, and the Ok and Cancel setters also bind the XAML
 * buttons. Initialize attaches the Closing and ContentRendered handlers, stores the action handler
 * that the button click handlers use, picks button images for the contrast theme and registers the
 * window as a string request listener. The Closed event disposes the timer.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Markup;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using ValmeLio.View;
using System.Timers;
using System.Printing;

namespace ValmeLio
{
    /// <summary>
    /// Logic for StoreFileInFolderWindow.xaml
    /// </summary>
    public partial class StoreFileInFolderWindow : JobEventManagerWindowBase, IStringRequestListener
    {
        private RelayCommand _helpCommand;
        private RelayCommand _okCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _closeCommand;
        private RelayCommand _initializedCommand;
        private IActionHandler _actionCenter;
        /// <summary>
        /// Created and started in the constructor and disposed by the Closed handler, so polling
        /// runs from construction until the window closes, even while it is hidden.
        /// </summary>
        private Timer _timer = null;
        /// <summary>
        /// An empty string selects the local print server; any other value is used as a remote
        /// server name.
        /// </summary>
        private String _PrintServerName;
        private String _PrintQueueName;
        private int _jobId;

        public double ScreenWidth { get; set; }

        public override RelayCommand HelpCommand
        {
            get
            {
                ObrefenDebug.Assert(null != _helpCommand, "", "_helpCommand != null");
                return _helpCommand;
            }

            set
            {
                _helpCommand = value;
            }
        }

        public override ICommand OkCommand
        {
            get
            {
                ObrefenDebug.Assert(null != _okCommand, "", "_okCommand != null");
                return _okCommand;
            }

            set
            {
                // A command that is not a RelayCommand is stored as null, which the getter's
                // assert then reports.
                _okCommand = value as RelayCommand;
                // Ok is created by InitializeComponent, so this setter only works after the
                // constructor has run.
                Ok.Command = _okCommand;
            }
        }

        public override ICommand CancelCommand
        {
            get
            {
                ObrefenDebug.Assert(null != _cancelCommand, "", "_cancelCommand != null");
                return _cancelCommand;
            }

            set
            {
                _cancelCommand = value as RelayCommand;
                Cancel.Command = _cancelCommand;
            }
        }

        public override ICommand CloseCommand
        {
            get
            {
                ObrefenDebug.Assert(null != _closeCommand, "", "_closeCommand != null");
                return _closeCommand;
            }

            set
            {
                _closeCommand = value as RelayCommand;
            }
        }

        public override ICommand InitializedCommand
        {
            get
            {
                ObrefenDebug.Assert(null != _initializedCommand, "", "_initializedCommand != null");
                return _initializedCommand;
            }

            set
            {
                _initializedCommand = value as RelayCommand;
            }
        }

        public String HelpButtonSource
        {
            get;
            private set;
        }

        public String AboutButtonSource
        {
            get;
            private set;
        }

        public String SyncButtonSource
        {
            get;
            private set;
        }

        public StoreFileInFolderWindow(string PrintServerName, string PrintQueueName, int JobId)
        {
            // Adds Ctrl+Shift+R to the gestures of GlobalCommands.ResizeCommand;
            // ResizeCommandExecuted handles that command by calling ResizeAsToolWindow.
            GlobalCommands.ResizeCommand.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Shift));

            // Set RTL layout if OS is using RTL layout language.
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                // Set before InitializeComponent so the layout is built right-to-left from the
                // start.
                this.FlowDirection = FlowDirection.RightToLeft;
            }

            InitializeComponent();
            // Bindings inside the grid, such as the button image source properties, resolve
            // against this window.
            WindowGrid.DataContext = this;

            // The window starts as wide as the primary screen; ResizeAsToolWindow later narrows it
            // to 720.
            this.Width = SystemParameters.PrimaryScreenWidth;

            this.Loaded += this.MainWindow_Loaded;

            _PrintQueueName = PrintQueueName;
            _PrintServerName = PrintServerName;
            _jobId = JobId;

            // Elapsed fires on a thread-pool thread, so Timer_Tick must not touch the window
            // directly. The first poll comes two seconds after construction, whether or not the
            // window has been shown.
            _timer = new Timer();
            _timer.Interval = 2000;
            _timer.Elapsed += Timer_Tick;
            _timer.Start();
            this.Closed += (s, e) => _timer.Dispose();
        }

        public override Panel GetContentPanel()
        {
            return ContentPanel;
        }

        public override void SetImages(IViewModelServices viewModelServices)
        {
            HelpButtonSource = viewModelServices.GetImageUtility().GetImageSource("/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png", "UI_Help");
            AboutButtonSource = viewModelServices.GetImageUtility().GetImageSource("/belvinor-UIServices;component/Images/UI_Buttons_16_Info_00000.png", "UI_Info");
            SyncButtonSource = viewModelServices.GetImageUtility().GetImageSource("/belvinor-UIServices;component/Images/UI_Buttons_16_Synchronize_FFFFFF.png", "UI_Sync");
        }

        public void CancelApp()
        {
            // The field is used without a null check, so CancelCommand must be set before the
            // timer can fire or this is called.
            _cancelCommand.Execute(null);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            PrintServer _server = null;
            PrintQueue _queue = null;
            try
            {
                // An empty name selects the local spooler; a null name takes the remote branch.
                if (_PrintServerName == "")
                {
                    _server = new LocalPrintServer();
                }
                else
                {
                    _server = new PrintServer(_PrintServerName);
                }

                // A new server and queue are opened on every tick, so each poll reads the current
                // spooler state.
                _queue = new PrintQueue(_server, _PrintQueueName);
                // GetJob throws when the job no longer exists, which counts as deleted.
                PrintSystemJobInfo job = null;
                // GetJob throws PrintJobException when the job no longer exists, and that case
                // counts as deleted.
                try { job = _queue.GetJob(_jobId); } catch (PrintJobException) { }

                // if the print job is gone, deleted or being deleted, shut down the popup.
                if (job == null || job.IsDeleted || job.IsDeleting)
                {
                    // BeginInvoke marshals the cancel onto the UI thread without blocking the
                    // timer thread. The timer keeps running, so later ticks queue the cancel again
                    // while the job still reads as gone.
                    base.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CancelApp();
                    }));
                }
            }
            catch
            {
            }
            finally
            {
                // Runs on every path, including errors that the empty catch swallows, so each tick
                // releases its spooler handles.
                if (_queue != null) _queue.Dispose();
                if (_server != null) _server.Dispose();
            }
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // Runs on every close request once Initialize has attached it, and requires
            // CloseCommand to be set.
            _closeCommand.Execute(null);
        }

        private void VersionClick_Handler(object sender, RoutedEventArgs e)
        {
            ActionData actionData = new ActionData();
            actionData.Request = ActionRequest.OpenDialog;
            actionData.Dialog = "about-box-dialog";
            // The action handler is the one stored by Initialize; the dialog is selected by this
            // key string.
            _actionCenter.TakeAction(actionData);
        }

        private void AutoConfigRefreshClick_Handler(object sender, RoutedEventArgs e)
        {
            // Set cursor as hourglass
            Mouse.OverrideCursor = Cursors.Wait;
            ActionData actionData = new ActionData();

            // This is a call to auto feature.
            actionData.Request = ActionRequest.AutoConfigCheck;
            // The wait cursor stays in place until TakeAction returns.
            _actionCenter.TakeAction(actionData);

            // Set cursor as default arrow
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Response to MainWindow.Loaded to tweak rendered window positioning.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // y *is* dependent on actual height, and it can't be computed until we've rendered the UI
            // so we do it when rendering completes.
            this.Top = (SystemParameters.PrimaryScreenHeight - this.ActualHeight) / 2;


            // When WindowStyle = ToolWindow, it sometimes wouldn't be painted active unless we did this:
            MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            Activate();
            Focus();
        }

        private void ResizeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ResizeAsToolWindow();
        }

        public override void ResizeAsToolWindow()
        {
            // Width is set first because Left is computed from it; on a 1920-wide screen, Left
            // becomes (1920 - 720) / 2 = 600.
            this.Width = 720;
            this.WindowStyle = WindowStyle.ToolWindow;
            this.Left = (SystemParameters.PrimaryScreenWidth - this.Width) / 2;
        }

        public override void Initialize(IActionHandler actionCenter, IViewModelServices viewModelServices)
        {

            // These handlers are attached here, not in the constructor, so closing and content
            // rendering only run the commands after Initialize.
            this.Closing += this.MainWindow_Closing;
            this.ContentRendered += MainWindow_ContentRendered;
            _actionCenter = actionCenter;

            // An empty help version string is pushed before this window registers as a listener
            // for that request.
            StringData versionData = new StringData("", StringRequest.SetHelpVersion, false);
            viewModelServices.GetStringRequestManager().UpdateDisplayString(versionData);

            if (SystemParameters.HighContrast)
            {
                // Change images color for White theme.
                Color c = SystemColors.WindowColor;
                // Any high-contrast window color other than pure white (255, 255, 255) selects the
                // alternate image set; pure white keeps the default set.
                if (c.R != 255 || c.G != 255 || c.B != 255)
                {
                    HelpButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Help_FFFFFF.png";
                    AboutButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Info_FFFFFF.png";
                    SyncButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Synchronize_000000.png";
                }
                else
                {
                    HelpButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png";
                    AboutButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Info_00000.png";
                    SyncButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Synchronize_FFFFFF.png";
                }
            }
            else
            {
                HelpButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png";
                AboutButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Info_00000.png";
                SyncButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Synchronize_FFFFFF.png";
            }
            viewModelServices.GetStringRequestManager().RegisterStringRequestListener(StringRequest.SetHelpVersion, this);
        }

        private void MainWindow_ContentRendered(object sender, EventArgs e)
        {
            // InitializedCommand is optional; when it was never set, rendering completes without
            // running anything.
            if (null != _initializedCommand)
            {
                _initializedCommand.Execute(null);
            }
        }

        public override void SetParent(IntPtr windowParent)
        {
            WindowInteropHelper helper = new WindowInteropHelper(this);
            // Assigning the native handle as owner ties this WPF window to a non-WPF parent
            // window.
            helper.Owner = windowParent;
        }

        public override void ShowWindow()
        {
            base.Show();
        }

        public override void HideWindow()
        {
            base.Hide();
        }

        public override void SetWindowTitle(string sTitle)
        {
            this.Title = sTitle;
        }

        /// <summary>
        /// The window registers for SetHelpVersion in Initialize, but this handler ignores the
        /// value it receives.
        /// </summary>
        public void ProcessStringRequestValueChanged(StringRequest request, string displayString)
        {
        }

        private void CommandBinding_Executed_1(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
