/*
 * Hosts a WPF window that shows printer-extension content for one print job and ends itself when
 * that job goes away. The constructor records the server, queue and job id and starts a two-second
 * timer. On each tick the timer opens the queue and looks the job up; if the job is gone, it posts
 * CancelApp to the UI thread. The hosting code supplies the OK, Cancel, Close, Help and
 * Initialized commands through the overridden properties, and calls Initialize with the action
 * handler that the About and refresh buttons later use. Closing the window runs the close command,
 * and the first content render runs the initialized command.
 */
using System.Printing;
using System.Windows;
using System.Windows.Input;
using ValmeLio.View;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using System.Timers;

namespace ValmeLio
{
    /// <summary>
    /// Interaction logic for AccountingMainWindow.xaml
    /// </summary>
    public partial class AccountingMainWindow : JobEventManagerWindowBase,
        Obrefen.Printers.Extensions.Common.ViewModel.Interfaces.IStringRequestListener
    {
        #region Private fields

        private RelayCommand _helpCommand;
        private RelayCommand _okCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _closeCommand;
        private RelayCommand _initializedCommand;
        private IActionHandler _actionCenter;
        private Timer _timer;
        private string _PrintServerName;
        private string _PrintQueueName;
        private int _jobId;

        #endregion

        #region Constructors

        /// <summary>
        /// The timer starts here, before Initialize or any command setter has run. Its first tick
        /// comes two seconds later, and if that tick finds the job already gone it reaches
        /// CancelApp, which needs the cancel command to be set by then.
        /// </summary>
        public AccountingMainWindow(string PrintServerName, string PrintQueueName, int JobId)
            : base()
        {
            //Add the resize command to main window 
            //so that hot keys can be used to handle window sizing.
            GlobalCommands.ResizeCommand.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Shift | ModifierKeys.Control));

            // Mirrors the layout for right-to-left UI languages; the check reads the UI culture,
            // not the formatting culture.
            if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            InitializeComponent();

            // Bindings inside the grid resolve against this window's own public properties.
            WindowGrid.DataContext = this;

            // The window starts as wide as the primary screen; ResizeAsToolWindow later narrows it
            // to 720.
            this.Width = System.Windows.SystemParameters.PrimaryScreenWidth;

            this.Loaded += MainWindow_Loaded;

            _PrintQueueName = PrintQueueName;
            _PrintServerName = PrintServerName;
            _jobId = JobId;

            // System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, which
            // is why Timer_Tick hands the cancel over through the Dispatcher.
            _timer = new Timer();
            _timer.Interval = 2000;
            _timer.Elapsed += Timer_Tick;
            _timer.Start();
            // Disposing on Closed stops further ticks once the window is gone, though a tick
            // already running can still finish.
            this.Closed += (s, e) => _timer.Dispose();
        }
        public double ScreenWidth { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Each command getter asserts that its command was assigned first, so the host must set
        /// these before the view uses them.
        /// </summary>
        public override RelayCommand HelpCommand
        {
            get
            {
                ObrefenDebug.Assert(_helpCommand != null);
                return _helpCommand;
            }
            set
            {
                _helpCommand = value;
            }
        }

        public override System.Windows.Input.ICommand OkCommand
        {
            get
            {
                ObrefenDebug.Assert(_okCommand != null);
                return _okCommand;
            }
            set
            {
                // The as-cast stores null for any ICommand that is not a RelayCommand, and the
                // getter's assert then fires. The setter also binds the Ok button, so assigning
                // the property is enough to wire the button.
                _okCommand = value as RelayCommand;
                Ok.Command = _okCommand;
            }
        }

        public override System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                ObrefenDebug.Assert(_cancelCommand != null);
                return _cancelCommand;
            }
            set
            {
                // As with OkCommand, this stores the command and wires the Cancel button to it in
                // one step.
                _cancelCommand = value as RelayCommand;
                Cancel.Command = _cancelCommand;
            }
        }

        public override System.Windows.Input.ICommand CloseCommand
        {
            get
            {
                ObrefenDebug.Assert(_closeCommand != null);
                return _closeCommand;
            }
            set
            {
                // Only stored here; MainWindow_Closing runs it, so it must be set before the
                // window can be closed.
                _closeCommand = value as RelayCommand;
            }
        }

        public override System.Windows.Input.ICommand InitializedCommand
        {
            get
            {
                ObrefenDebug.Assert(_initializedCommand != null);
                return _initializedCommand;
            }
            set
            {
                // May stay null, because MainWindow_ContentRendered checks for null before running
                // it.
                _initializedCommand = value as RelayCommand;
            }
        }

        public string HelpButtonSource
        {
            get;
            private set;
        }

        public string AboutButtonSource
        {
            get;
            private set;
        }

        public string SyncButtonSource
        {
            get;
            private set;
        }

        #endregion

        #region IMainView Implementation

        public override System.Windows.Controls.Panel GetContentPanel()
        {
            return ContentPanel;
        }

        /// <summary>
        /// Asks the image utility for each button image. Initialize also assigns these three
        /// properties from fixed paths, so whichever of the two runs later decides the result.
        /// </summary>
        public override void SetImages(IViewModelServices viewModelServices)
        {
            HelpButtonSource = viewModelServices.GetImageUtility().GetImageSource("/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png", "UI_Help");
            AboutButtonSource = viewModelServices.GetImageUtility().GetImageSource("/belvinor-UIServices;component/Images/UI_Buttons_16_Info_00000.png", "UI_Info");
            SyncButtonSource = viewModelServices.GetImageUtility().GetImageSource("/belvinor-UIServices;component/Images/UI_Buttons_16_Synchronize_FFFFFF.png", "UI_Sync");
        }

        /// <summary>
        /// Runs the cancel command with no parameter; Timer_Tick reaches this through the
        /// Dispatcher when the job has disappeared.
        /// </summary>
        public void CancelApp()
        {
            _cancelCommand.Execute(null);
        }

        /// <summary>
        /// A new server and queue are opened on every tick, so the job state is read fresh each
        /// time. A job that can no longer be read counts as deleted; any other exception is
        /// swallowed, and the next tick tries again.
        /// </summary>
        private void Timer_Tick(object sender, System.EventArgs e)
        {
            PrintServer printServer = null;
            PrintQueue printQueue = null;
            try
            {
                // Only an empty name selects the local print server; any other value is opened as
                // a named server.
                if (_PrintServerName == "")
                {
                    printServer = new LocalPrintServer();
                }
                else
                {
                    printServer = new PrintServer(_PrintServerName);
                }

                printQueue = new PrintQueue(printServer, _PrintQueueName);
                // GetJob throws when the job no longer exists, which counts as deleted.
                PrintSystemJobInfo jobinfo = null;
                try { jobinfo = printQueue.GetJob(_jobId); } catch (PrintJobException) { }

                // A null lookup, or a job flagged as deleted or being deleted, triggers CancelApp;
                // a job that is still present with neither flag set leaves the window alone.
                if (jobinfo == null || jobinfo.IsDeleted || jobinfo.IsDeleting)
                {
                    // BeginInvoke queues the call without blocking the timer thread, because the
                    // cancel command works with the UI and must run on the window's thread.
                    // Nothing stops the timer here, so later ticks can queue it again while the
                    // window is still open.
                    Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        CancelApp();
                    }));
                }
            }
            catch
            {
                // Ignore failures to query the job; the next tick checks again.
            }
            finally
            {
                // Both objects are disposed on every path, including when a constructor or the
                // lookup throws; objects that were never created are left null and skipped.
                if (printQueue != null) printQueue.Dispose();
                if (printServer != null) printServer.Dispose();
            }
        }

        #endregion

        #region Event Handlers

        void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing the window by any route, including the title bar, runs the close command;
            // the close itself is not cancelled because e.Cancel is left untouched.
            _closeCommand.Execute(null);
        }
        /// <summary>
        /// Handles the Click event of the VersionClick control. Launches version dialog.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void VersionClick_Handler(object sender, RoutedEventArgs e)
        {
            // Asks the action handler to launch the dialog named about-box-dialog. _actionCenter
            // is only set by Initialize, so this handler must not run before it.
            ActionData versionActionData = new ActionData();
            versionActionData.Request = ActionRequest.Launch;
            versionActionData.Dialog = "about-box-dialog";
            _actionCenter.TakeAction(versionActionData);
        }

        private void AutoConfigRefreshClick_Handler(object sender, RoutedEventArgs e)
        {
            // The wait cursor shows only while TakeAction runs synchronously on the UI thread.
            // Setting OverrideCursor back to null restores the normal per-element cursors.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            ActionData versionActionData = new ActionData();
            versionActionData.Request = ActionRequest.AutoConfigurationRefresh;
            _actionCenter.TakeAction(versionActionData);
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Handles the Loaded event of the MainWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Centers the window vertically using its rendered height, so a 1080-pixel screen and
            // a 600-pixel window give Top = 240. Left is not changed here.
            this.Top = (System.Windows.SystemParameters.PrimaryScreenHeight - this.ActualHeight) / 2;

            // Moves focus into the first focusable element and brings the window to the front, so
            // keyboard input reaches it at once.
            this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            this.Activate();
            this.Focus();
        }

        private void ResizeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ResizeAsToolWindow();
        }
        #endregion

        public override void ResizeAsToolWindow()
        {
            // Resize the window so that is acts like a tool window
            this.Width = 720;
            this.WindowStyle = WindowStyle.ToolWindow;
            // Centers horizontally on the primary screen, so a 1920-pixel screen gives Left =
            // (1920 - 720) / 2 = 600.
            this.Left = (System.Windows.SystemParameters.PrimaryScreenWidth - this.Width) / 2;
        }

        /// <summary>
        /// Must run before the About or refresh buttons are used, since it stores the action
        /// handler they call.
        /// </summary>
        public override void Initialize(IActionHandler actionCenter, IViewModelServices viewModelServices)
        {

            // Subscribe the close event as native application would do.

            this.Closing += MainWindow_Closing;
            this.ContentRendered += MainWindow_ContentRendered;

            // Store the action center for later use
            _actionCenter = actionCenter;

            // Posts an empty display string for the main view name before this view registers as a
            // listener below.
            StringData stringData = new StringData(string.Empty, StringRequest.DisplayMainViewName, false);
            viewModelServices.GetStringRequestManager().UpdateDisplayString(stringData);

            if (System.Windows.SystemParameters.HighContrast)
            {
                //High contrast mode may use a white, high-contrast font. if our custom color scheme does so as well, go ahead
                //and switch the images.
                System.Windows.Media.Color windowColor = System.Windows.SystemColors.WindowColor;
                // Any window color other than pure white (255,255,255) picks the white Help and
                // Info images and the black Sync image; a black background with R = 0, for
                // example, takes this branch. A white high-contrast window gets the same set as
                // normal mode.
                if (windowColor.R != 255 || windowColor.G != 255 || windowColor.B != 255)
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

            // Register this view to receive all *Name* strings so that the view
            // can localize them.
            viewModelServices.GetStringRequestManager().RegisterStringRequestListener(StringRequest.DisplayMainViewName, this);
        }

        private void MainWindow_ContentRendered(object sender, System.EventArgs e)
        {
            // The current design is to send Initialized
            // the first time this dialog window opens.
            // Override that behavior if necessary here.
            if (_initializedCommand != null)
            {
                _initializedCommand.Execute(null);
            }
        }

        public override void SetParent(System.IntPtr windowParent)
        {
            System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(this);
            // Setting the native owner ties this WPF window to a Win32 parent, which Windows keeps
            // it above and minimizes it along with.
            wih.Owner = windowParent;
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

        public void ProcessStringRequestValueChanged(StringRequest request, string displayString)
        {
        }

        private void CommandBinding_Executed_1(object sender, ExecutedRoutedEventArgs e)
        {
            return;
        }
    }
}
