/*
 * Shows a WPF window for a message popup whose text is looked up from the resource manager by the
 * message id given to the constructor. The constructor sizes the window to the full primary screen
 * width, and the Loaded handler centers it vertically. The owner must call Initialize before
 * showing the window, because it hooks the Closing and ContentRendered handlers, stores the action
 * center used by the button handlers, and picks the button image paths. Commands are assigned from
 * outside: only OK is bound to a button, while Close and Initialized run from window events and
 * Cancel runs from CancelApp.
 */
namespace ValmeLio
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using Obrefen.Printers.Extensions.Common.Data;
    using Obrefen.Printers.Extensions.Common.Interfaces;
    using Obrefen.Printers.Extensions.Common.Utility;
    using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
    using ValmeLio.View;
    using System.Windows.Media;

    public partial class MessageMainWindow : JobEventManagerWindowBase, IStringRequestListener
    {
        #region Properties

        private RelayCommand _helpCommand;
        private RelayCommand _okCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _closeCommand;
        private RelayCommand _initializedCommand;
        /// <summary>
        /// Set only in Initialize, so the About and AutoConfig refresh click handlers depend on
        /// Initialize having run first.
        /// </summary>
        private IActionHandler _actionCenter;


        public double ScreenWidth { get; set; }

        public override RelayCommand HelpCommand
        {
            get
            {
                // In debug builds the assert fires if the command is read before anyone assigns
                // it.
                ObrefenDebug.Assert(_helpCommand != null, string.Empty, "_helpCommand != null");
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
                ObrefenDebug.Assert(_okCommand != null, string.Empty, "_okCommand != null");
                return _okCommand;
            }
            set
            {
                // The value is cast with as, so an ICommand that is not a RelayCommand leaves the
                // field null and also clears the Ok button's command.
                _okCommand = value as RelayCommand;
                Ok.Command = _okCommand;
            }
        }

        public override ICommand CancelCommand
        {
            get
            {
                ObrefenDebug.Assert(_cancelCommand != null, string.Empty, "_cancelCommand != null");
                return _cancelCommand;
            }
            set
            {
                // Only stored here; CancelApp is what executes it.
                _cancelCommand = value as RelayCommand;
            }
        }

        public override ICommand CloseCommand
        {
            get
            {
                ObrefenDebug.Assert(_closeCommand != null, string.Empty, "_closeCommand != null");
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
                ObrefenDebug.Assert(_initializedCommand != null, string.Empty, "_initializedCommand != null");
                return _initializedCommand;
            }
            set
            {
                // Run from MainWindow_ContentRendered, which WPF raises once the window's content
                // has first been rendered.
                _initializedCommand = value as RelayCommand;
            }
        }

        /// <summary>
        /// These image paths are filled in either by SetImages or by Initialize, depending on which
        /// one runs last.
        /// </summary>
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

        /// <summary>
        /// ResourceManager.GetString returns null when the id has no entry, so this can be null.
        /// </summary>
        public string MessageText
        {
            get;
            private set;
        }

        #endregion Properties

        #region Methods
        public MessageMainWindow(string sMessageId)
        {
            // ResizeCommand is a shared static command, so each new window adds another
            // Ctrl+Shift+R gesture to that same collection.
            GlobalCommands.ResizeCommand.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Shift));

            // FlowDirection is set before InitializeComponent so the window is already
            // right-to-left when its content is created.
            if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
            this.InitializeComponent();
            // Bindings inside WindowGrid, such as MessageText and the button image paths, resolve
            // against this window's properties.
            this.WindowGrid.DataContext = this;
            // Starts at full screen width; ResizeAsToolWindow later narrows it to 720.
            this.Width = System.Windows.SystemParameters.PrimaryScreenWidth;
            this.Loaded += MainWindow_Loaded;

            MessageText = VoyagerDesktopUIServices.TextResources.TextResources.ResourceManager.GetString(sMessageId);
        }

        public override System.Windows.Controls.Panel GetContentPanel()
        {
            // Cast with as, so the result is null if ContentPanel is not a Panel.
            return this.ContentPanel as System.Windows.Controls.Panel;
        }

        public override void SetImages(IViewModelServices viewModelServices)
        {
            // Each image is resolved through the image utility, which receives a default pack path
            // together with a key.
            HelpButtonSource = viewModelServices.GetImageUtility().GetImageSource(@"/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png", "UI_Help");
            AboutButtonSource = viewModelServices.GetImageUtility().GetImageSource(@"/belvinor-UIServices;component/Images/UI_Buttons_16_Info_00000.png", "UI_Info");
            SyncButtonSource = viewModelServices.GetImageUtility().GetImageSource(@"/belvinor-UIServices;component/Images/UI_Buttons_16_Synchronize_FFFFFF.png", "UI_Sync");
        }

        public void CancelApp()
        {
            // Throws if no cancel command has been assigned.
            _cancelCommand.Execute(null);
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs the close command on every close; e.Cancel is never set, so the window always
            // goes on to close.
            _closeCommand.Execute(null);
        }

        private void VersionClick_Handler(object sender, System.Windows.RoutedEventArgs e)
        {
            ActionData action = new ActionData();
            action.Request = ActionRequest.DisplayModeless;
            // Asks the action center to show the about box as a modeless dialog.
            action.Dialog = "about-box-dialog";

            _actionCenter.TakeAction(action);
        }

        private void AutoConfigRefreshClick_Handler(object sender, System.Windows.RoutedEventArgs e)
        {
            // The refresh runs synchronously on the UI thread, so the wait cursor stays until
            // TakeAction returns.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            ActionData action = new ActionData();
            action.Request = ActionRequest.AutoConfigRefresh;

            _actionCenter.TakeAction(action);

            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        private void MainWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Done in Loaded because ActualHeight is only known after layout; for example a
            // 1080-pixel screen and a 300-pixel window give Top = 390.
            this.Top = (System.Windows.SystemParameters.PrimaryScreenHeight - this.ActualHeight) / 2;
        }

        private void ResizeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ResizeAsToolWindow();
        }
        #endregion Methods

        #region Public Methods

        public override void ResizeAsToolWindow()
        {
            this.Width = 720;
            this.WindowStyle = System.Windows.WindowStyle.ToolWindow;
            // Centers horizontally; on a 1920-pixel screen, Left = (1920 - 720) / 2 = 600.
            this.Left = (System.Windows.SystemParameters.PrimaryScreenWidth - this.Width) / 2;
        }

        public override void Initialize(IActionHandler actionCenter, IViewModelServices viewModelServices)
        {
            this.Closing += MainWindow_Closing;
            this.ContentRendered += MainWindow_ContentRendered;

            _actionCenter = actionCenter;

            // An empty SetText request goes out before this window registers itself as a listener
            // below.
            var stringEvent = new StringData(string.Empty, StringRequest.SetText, false);
            viewModelServices.GetStringRequestManager().UpdateDisplayString(stringEvent);

            // In high contrast, a window color that is not pure white (any channel below 255)
            // selects the alternate image set; a pure white window color uses the same paths as
            // normal mode.
            if (SystemParameters.HighContrast == true)
            {
                System.Windows.Media.Color colorWindow = SystemColors.WindowColor;

                if (colorWindow.R != 255 || colorWindow.G != 255 || colorWindow.B != 255)
                {
                    HelpButtonSource = @"/belvinor-UIServices;component/Images/UI_Buttons_16_Help_FFFFFF.png";
                    AboutButtonSource = @"/belvinor-UIServices;component/Images/UI_Buttons_16_Info_FFFFFF.png";
                    SyncButtonSource = @"/belvinor-UIServices;component/Images/UI_Buttons_16_Synchronize_000000.png";
                }
                else
                {
                    HelpButtonSource = @"/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png";
                    AboutButtonSource = @"/belvinor-UIServices;component/Images/UI_Buttons_16_Info_00000.png";
                    SyncButtonSource = @"/belvinor-UIServices;component/Images/UI_Buttons_16_Synchronize_FFFFFF.png";
                }
            }
            else
            {
                HelpButtonSource = @"/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png";
                AboutButtonSource = @"/belvinor-UIServices;component/Images/UI_Buttons_16_Info_00000.png";
                SyncButtonSource = @"/belvinor-UIServices;component/Images/UI_Buttons_16_Synchronize_FFFFFF.png";
            }
            // Registered for SetText, but ProcessStringRequestValueChanged is empty, so these
            // updates have no effect here.
            viewModelServices.GetStringRequestManager().RegisterStringRequestListener(StringRequest.SetText, this);
        }

        private void MainWindow_ContentRendered(object sender, EventArgs e)
        {
            // Checked for null because the owner may never have assigned InitializedCommand.
            if (_initializedCommand != null)
            {
                _initializedCommand.Execute(null);
            }
        }

        public override void SetParent(IntPtr windowParent)
        {
            // Setting Owner to the native parent handle keeps this window above that parent and
            // ties it to the parent's minimize and close.
            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            helper.Owner = windowParent;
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

        #endregion Public Methods

        private void CommandBinding_Executed_1(object sender, ExecutedRoutedEventArgs e)
        {
        }

    }
}
