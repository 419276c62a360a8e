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
    /// Logic for SavedJobWindow.xaml
    /// </summary>
    public partial class SavedJobWindow : JobEventManagerWindowBase, IStringRequestListener
    {
        private RelayCommand _helpCommand;
        private RelayCommand _okCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _closeCommand;
        private RelayCommand _initializedCommand;
        private IActionHandler _actionCenter;
        private Timer _timer = null;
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
                // A command that is not a RelayCommand becomes null here, which the getter's
                // assert then reports.
                _okCommand = value as RelayCommand;
                // Ok is created by InitializeComponent, so this setter is only valid after the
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
                // Cancel is created by InitializeComponent, so this setter is only valid after the
                // constructor has run.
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

        /// <summary>
        /// Starts polling the print queue every two seconds for job JobId as soon as the window is
        /// constructed, even before it is shown.
        /// </summary>
        public SavedJobWindow(string PrintServerName, string PrintQueueName, int JobId)
        {
            // Ctrl+Shift+R is bound to ResizeCommand, which the XAML command binding routes to
            // ResizeCommandExecuted.
            GlobalCommands.ResizeCommand.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Shift));

            // Set RTL layout if OS is using RTL layout language.
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                // Set before InitializeComponent so the layout is built right-to-left from the
                // start.
                this.FlowDirection = FlowDirection.RightToLeft;
            }

            InitializeComponent();
            // Bindings inside the grid resolve against this window, for example the button image
            // source properties.
            WindowGrid.DataContext = this;

            // The window starts as wide as the primary screen; ResizeAsToolWindow narrows it to
            // 720.
            this.Width = SystemParameters.PrimaryScreenWidth;

            this.Loaded += this.MainWindow_Loaded;

            _PrintQueueName = PrintQueueName;
            _PrintServerName = PrintServerName;
            _jobId = JobId;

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
            // CancelCommand must have been set before this runs, since the field is used without a
            // null check.
            _cancelCommand.Execute(null);
        }

        /// <summary>
        /// Runs on a thread-pool thread because this is a System.Timers.Timer, so nothing here may
        /// touch the window directly; the cancel is queued onto the dispatcher below.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            PrintServer _server = null;
            PrintQueue _queue = null;
            try
            {
                // An empty server name means the queue is on this machine; any other value is
                // treated as the name of a remote print server.
                if (_PrintServerName == "")
                {
                    _server = new LocalPrintServer();
                }
                else
                {
                    _server = new PrintServer(_PrintServerName);
                }

                // A new server and queue are opened on every tick, so each poll sees the current
                // spooler state rather than a cached snapshot.
                _queue = new PrintQueue(_server, _PrintQueueName);
                // GetJob throws when the job no longer exists, which counts as deleted.
                PrintSystemJobInfo job = null;
                try { job = _queue.GetJob(_jobId); } catch (PrintJobException) { }

                // if the print job is gone, deleted or being deleted, shut down the popup.
                if (job == null || job.IsDeleted || job.IsDeleting)
                {
                    // BeginInvoke marshals the cancel onto the UI thread without blocking the
                    // timer thread. A later tick can queue it again if the job still reads as
                    // deleted.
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
                if (_queue != null) _queue.Dispose();
                if (_server != null) _server.Dispose();
            }
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // Runs on every close request, but only after Initialize has attached this handler,
            // and it requires CloseCommand to be set.
            _closeCommand.Execute(null);
        }

        private void VersionClick_Handler(object sender, RoutedEventArgs e)
        {
            ActionData actionData = new ActionData();
            actionData.Request = ActionRequest.OpenDialog;
            actionData.Dialog = "about-box-dialog";
            _actionCenter.TakeAction(actionData);
        }

        private void AutoConfigRefreshClick_Handler(object sender, RoutedEventArgs e)
        {
            // Set cursor as hourglass
            Mouse.OverrideCursor = Cursors.Wait;
            ActionData actionData = new ActionData();

            // This is a call to auto feature.
            actionData.Request = ActionRequest.AutoConfigCheck;
            // TakeAction runs synchronously, so the wait cursor shows for as long as the check
            // takes and is cleared only after it returns.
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
            // Width is set first because Left below is computed from it; on a 1920 wide screen
            // Left becomes 600.
            this.Width = 720;
            this.WindowStyle = WindowStyle.ToolWindow;
            this.Left = (SystemParameters.PrimaryScreenWidth - this.Width) / 2;
        }

        public override void Initialize(IActionHandler actionCenter, IViewModelServices viewModelServices)
        {

            // The close and content-rendered handlers are attached here, not in the constructor,
            // so they only take effect once Initialize has been called.
            this.Closing += this.MainWindow_Closing;
            this.ContentRendered += MainWindow_ContentRendered;
            _actionCenter = actionCenter;

            // The help version string is pushed as empty before this window registers as a
            // listener for that request.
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
            // InitializedCommand is optional here; when it was never set, rendering completes
            // without running anything.
            if (null != _initializedCommand)
            {
                _initializedCommand.Execute(null);
            }
        }

        public override void SetParent(IntPtr windowParent)
        {
            // Assigning the native handle as owner keeps this WPF window tied to a non-WPF parent
            // window.
            WindowInteropHelper helper = new WindowInteropHelper(this);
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

        public void ProcessStringRequestValueChanged(StringRequest request, string displayString)
        {
        }

        private void CommandBinding_Executed_1(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }

#if false // The one copy built is 003's (CalvaRel.PackageFolderName, in 002's project).
    ///<summary>
    ///This is the class to identify serviceability module PackageFolderName
    ///</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class PackageFolderName : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PackageFolderName(string displayName)
        {
            _strDisplayName = displayName;
        }

        /// <summary>
        /// Name
        /// </summary>
        public virtual string Name
        {
            get
            {
                return _strDisplayName;
            }
        }

        private string _strDisplayName;
    }
#endif
}
