/*
 * Provides the WPF window for the secure-print job dialog: it opens across the full primary-screen
 * width and polls the print queue every two seconds for its job. When the job is gone, deleted or
 * being deleted, it runs the close and cancel commands on the UI thread. Outside code supplies the
 * Help, OK, Cancel, Close and Initialized commands through the overridden properties, and the OK
 * and Cancel setters also bind the XAML buttons. Initialize subscribes to the closing and
 * rendering events, picks icon paths for high contrast, and registers the window for TimerText
 * string updates.
 */
using VoyagerDesktopUtilities;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Automation;
using System.Printing;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using ValmeLio.View;


namespace ValmeLio
{
    /// <summary>
    /// Holds the routed command bound to the Ctrl+Shift+R resize gesture.
    /// </summary>
    public static class GlobalCommands
    {
        public static System.Windows.Input.RoutedCommand ResizeCommand = new System.Windows.Input.RoutedCommand();
    }

    public partial class SecurePrintWindow : JobEventManagerWindowBase, IStringRequestListener
    {
        private RelayCommand _helpCommand;
        private RelayCommand _okCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _closeCommand;
        private RelayCommand _initializedCommand;

        // Data Fields
        private IActionHandler _actionCenter;
        public double ScreenWidth
        {
            get;
            set;
        }

        /// <summary>
        /// Raises Elapsed on a thread-pool thread rather than the UI thread, so the handler
        /// marshals UI work through the Dispatcher.
        /// </summary>
        private System.Timers.Timer _timer;
        private string _PrintServerName;
        private string _PrintQueueName;
        private int _jobId;

        public SecurePrintWindow(string PrintServerName, string PrintQueueName, int JobId)
        {
            // ResizeCommand is static, so this gesture is added to the shared collection again
            // each time a window is constructed.
            GlobalCommands.ResizeCommand.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Shift));
            if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
            InitializeComponent();
            WindowGrid.DataContext = this;
            // Starts at the full primary-screen width; ResizeAsToolWindow narrows it.
            Width = SystemParameters.PrimaryScreenWidth;

            this.Loaded += MainWindow_Loaded;

            _PrintQueueName = PrintQueueName;
            _PrintServerName = PrintServerName;
            _jobId = JobId;
            _timer = new System.Timers.Timer();
            _timer.Interval = 2000;
            _timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Tick);
            // The timer starts polling in the constructor, before the window is shown, and is
            // disposed when the window closes.
            this.Closed += (s, args) => _timer.Dispose();
            _timer.Start();
        }
        public override RelayCommand HelpCommand
        {
            get
            {
                // The getters assert that the command was set; the caller is expected to assign
                // every command before the UI uses it.
                ObrefenDebug.Assert(_helpCommand != null, "");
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
                ObrefenDebug.Assert(_okCommand != null, "");
                return _okCommand;
            }
            set
            {
                // The cast through as means a command that is not a RelayCommand is stored as
                // null. The OK button is rebound on each assignment.
                _okCommand = value as RelayCommand;
                Ok.Command = _okCommand;
            }
        }
        public override System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                ObrefenDebug.Assert(_cancelCommand != null, "");
                return _cancelCommand;
            }
            set
            {
                _cancelCommand = value as RelayCommand;
                Cancel.Command = _cancelCommand;
            }
        }
        public override System.Windows.Input.ICommand CloseCommand
        {
            get
            {
                ObrefenDebug.Assert(_closeCommand != null, "");
                return _closeCommand;
            }
            set
            {
                _closeCommand = value as RelayCommand;
            }
        }
        public override System.Windows.Input.ICommand InitializedCommand
        {
            get
            {
                ObrefenDebug.Assert(_initializedCommand != null, "");
                return _initializedCommand;
            }
            set
            {
                _initializedCommand = value as RelayCommand;
            }
        }

        public string HelpButtonSource
        {
            get; private set;
        }

        public string AboutButtonSource
        {
            get; private set;
        }        

        public string SyncButtonSource
        {
            get; private set;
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

        /// <summary>
        /// Runs Close before Cancel. Both commands must already be set, because neither is checked
        /// for null here.
        /// </summary>
        public void CancelApp()
        {
            _closeCommand.Execute(null);
            _cancelCommand.Execute(null);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            PrintServer printServer = null;
            System.Printing.PrintQueue queue = null;
            try
            {
                // An empty server name means the local spooler; any other name opens that remote
                // print server.
                if (_PrintServerName == "")
                    printServer = new LocalPrintServer();
                else
                    printServer = new PrintServer(_PrintServerName);

                queue = new System.Printing.PrintQueue(printServer, _PrintQueueName);
                // GetJob throws when the job no longer exists, which is treated as the job being gone.
                PrintSystemJobInfo job = null;
                try { job = queue.GetJob(_jobId); } catch (PrintJobException) { }
                // Missing, deleted or deleting counts as gone. CancelApp is posted to the UI thread
                // because this handler runs off it, and the timer keeps running afterwards.
                if (job == null || job.IsDeleted || job.IsDeleting)
                {
                    Dispatcher.BeginInvoke(
                      System.Windows.Threading.DispatcherPriority.Normal,
                      new System.Action(
                    () =>
                    {
                        CancelApp();
                    }
                  )
                );
                }
            }
            catch
            {
            }
            finally
            {
                // Queue and server objects are created fresh on each tick and disposed here, even
                // when an exception occurred.
                if (queue != null) queue.Dispose();
                if (printServer != null) printServer.Dispose();
            }
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _closeCommand.Execute(null);
        }

        private void VersionClick_Handler(object sender, RoutedEventArgs e)
        {
            var actionRequestInfo = new ActionData();
            actionRequestInfo.Request = ActionRequest.ShowAboutBox;
            actionRequestInfo.Dialog = "about-box-dialog";
            _actionCenter.TakeAction(actionRequestInfo);
        }

        private void AutoConfigRefreshClick_Handler(object sender, RoutedEventArgs e)
        {
            // The wait cursor is shown only for as long as the synchronous TakeAction call takes.
            Mouse.OverrideCursor = Cursors.Wait;

            var actionRequestInfo = new ActionData();
            actionRequestInfo.Request = ActionRequest.RefreshConfiguration;
            _actionCenter.TakeAction(actionRequestInfo);

            Mouse.OverrideCursor = null;
        }

        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs after layout, so ActualHeight is known. For example, with a 1080-pixel screen
            // and a 200-pixel window, Top becomes 440 and the window is centred vertically.
            Top = (SystemParameters.PrimaryScreenHeight - ActualHeight) / 2;

            // Moves keyboard focus to the first focusable element inside the window.
            this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

            System.Windows.Window popup = this;


            popup.Activate();
            popup.Focus();
        }
        private void ResizeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ResizeAsToolWindow();
        }

        public override void ResizeAsToolWindow()
        {
            // Switches to a 720-pixel tool window centred horizontally. On a 1920-pixel-wide
            // screen, Left becomes (1920 - 720) / 2 = 600.
            Width = 720;
            WindowStyle = WindowStyle.ToolWindow;
            Left = (SystemParameters.PrimaryScreenWidth - Width) / 2;
        }

        public override void Initialize(IActionHandler actionCenter, IViewModelServices viewModelServices)
        {
            this.Closing += MainWindow_Closing;
            this.ContentRendered += MainWindow_ContentRendered;

            _actionCenter = actionCenter;
            // An empty TimerText request is sent before this window registers as its listener
            // further down.
            var sdRequest = new StringData("", StringRequest.TimerText, false);
            viewModelServices.GetStringRequestManager().UpdateDisplayString(sdRequest);

            // In high contrast, a window colour other than pure white gets the white-variant Help
            // and Info icons and the black Sync icon. A white window colour, or normal mode, gets
            // the default set.
            if (SystemParameters.HighContrast)
            {
                Color tBackground = System.Windows.SystemColors.WindowColor;
                if (tBackground.R != 255 || tBackground.G != 255 || tBackground.B != 255)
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

            // The window is listed as a TimerText listener; the values it receives go to
            // ProcessStringRequestValueChanged.
            viewModelServices.GetStringRequestManager().RegisterStringRequestListener(StringRequest.TimerText, this);
        }

        /// <summary>
        /// Runs the initialized command once content has rendered, and only if one was assigned.
        /// </summary>
        private void MainWindow_ContentRendered(object sender, EventArgs e)
        {
               if(_initializedCommand != null)
                 _initializedCommand.Execute(null);
        }

        /// <summary>
        /// Setting the Win32 owner keeps this window above the owning window and lets it minimise
        /// along with it.
        /// </summary>
        public override void SetParent(IntPtr windowParent)
        {
            WindowInteropHelper wih = new WindowInteropHelper(this);
            wih.Owner = windowParent;
        }

        public override void ShowWindow()
        {
            Show();
        }

        public override void HideWindow()
        {
            Hide();
        }

        public override void SetWindowTitle(string sTitle)
        {
            Title = sTitle;
        }

        /// <summary>
        /// Incoming TimerText values reach this method, and the window does not change anything in
        /// response.
        /// </summary>
        public void ProcessStringRequestValueChanged(StringRequest request, string displayString)
        {
        }

        private void CommandBinding_Executed_1(object sender, ExecutedRoutedEventArgs e)
        {
           
        }
    }


}
