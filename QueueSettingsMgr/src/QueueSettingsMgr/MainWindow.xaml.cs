/*
 * WPF main window that hosts settings content in ContentPanel and forwards button clicks to an
 * IActionHandler and to commands assigned from outside. Setting a command property also binds it
 * to its button. Initialize saves the action handler, picks the button icons and subscribes to
 * SENSOR_DATA string updates. After the first render the window runs InitializedCommand, and on
 * closing it runs CloseCommand. IsLocalPrinter must be set before Initialize, and CloseCommand
 * before the window closes, since neither is checked again later.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Interfaces;
using VoyagerDesktopUIServices.View;

namespace QueueSettingsMgr
{
    public partial class MainWindow : MainWindowBase, IStringRequestListener
    {
        private RelayCommand _helpCommand;
        /// <summary>
        /// Getters assert that a command was assigned first. Setters for Help, Sync, Ok and Cancel
        /// also bind the command to the matching button, while Close and Initialized are only
        /// stored.
        /// </summary>
        override public RelayCommand HelpCommand
        {
            get { ObrefenDebug.Assert(_helpCommand != null); return _helpCommand; }
            set { _helpCommand = value; this.Help.Command = _helpCommand; }
        }

        private RelayCommand _syncCommand;
        public ICommand SyncCommand
        {
            get { ObrefenDebug.Assert(_syncCommand != null); return _syncCommand; }
            // The value is stored through an "as" cast, so an ICommand that is not a RelayCommand
            // is kept as null.
            set { _syncCommand = value as RelayCommand; this.Sync.Command = _syncCommand; }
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
            set { _cancelCommand = value as RelayCommand; this.Cancel.Command = _cancelCommand;  }
        }

        private RelayCommand _closeCommand;
        override public ICommand CloseCommand
        {
            get { ObrefenDebug.Assert(_closeCommand != null); return _closeCommand; }
            set { _closeCommand = value as RelayCommand; }
        }

        private RelayCommand _initializedCommand;
        override public ICommand InitializedCommand
        {
            get { ObrefenDebug.Assert(_initializedCommand != null); return _initializedCommand; }
            set { _initializedCommand = value as RelayCommand; }
        }

        public bool _bIsLocalPrinter = false;
        /// <summary>
        /// Initialize reads this flag once to decide whether the Sync button is shown, so changing
        /// it afterwards has no effect on the button.
        /// </summary>
        public bool IsLocalPrinter
        {
            get { return _bIsLocalPrinter; }
            set { _bIsLocalPrinter = value; }
        }
        public string HelpButtonSource { get; private set; }
        public string AboutButtonSource { get; private set; }
        public string SyncButtonSource { get; private set; }

        /// <summary>
        /// Saved by Initialize and used by the About and refresh click handlers, which therefore
        /// need Initialize to have run first.
        /// </summary>
        IActionHandler _actionCenter = null;    // saved value
        public MainWindow()
        {
            this.InitializeComponent();
            // Bindings inside WindowGrid resolve against this window, for example the
            // *ButtonSource properties.
            this.WindowGrid.DataContext = this;
        }
        public override Panel GetContentPanel()
        {
            return ContentPanel;
        }
        /// <summary>
        /// Removes only the hosted child controls; commands, images and listener registration stay
        /// as they are.
        /// </summary>
        public void ResetForNewGlobalPrintDriverModel()
        {
            // clear out any existing content
            ContentPanel.Children.Clear();
        }

        /// <summary>
        /// Initialize later overwrites all three sources with fixed paths, so values set here last
        /// only until Initialize runs.
        /// </summary>
        public void SetImages(IViewModelServices viewModelServices)
        {
            HelpButtonSource = viewModelServices.GetImageUtility().GetImageSource("/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png", "UI_Help");
            AboutButtonSource = viewModelServices.GetImageUtility().GetImageSource("/belvinor-UIServices;component/Images/UI_Buttons_16_Info_00000.png", "UI_Info");
            SyncButtonSource = viewModelServices.GetImageUtility().GetImageSource("/belvinor-UIServices;component/Images/UI_Buttons_16_Synchronize_000000.png", "UI_Sync");
        }

        #region MainWindowBase overrides

        public override void Initialize(IActionHandler actionCenter, IViewModelServices viewModelServices)
        {
            // LTR RTL support
            if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }

            this.Closing += new System.ComponentModel.CancelEventHandler(MainWindow_Closing);
            this.ContentRendered += new EventHandler(MainWindow_ContentRendered);
            _actionCenter = actionCenter;

            // The manager fills in DisplayString for this SENSOR_DATA request, and that text seeds
            // both the sync message and the Sync button's accessible name.
            StringData sensorData = new StringData("", StringRequest.SENSOR_DATA, false);
            viewModelServices.GetStringRequestManager().UpdateDisplayString(sensorData);
            this.AutoConfigSyncMsg.Text = sensorData.DisplayString;
            this.Sync.SetValue(AutomationProperties.NameProperty, sensorData.DisplayString);

            // Outside high contrast the dark-variant icons are always used. In high contrast a
            // window color of exactly (255,255,255) also keeps them, while any other color, for
            // example (0,0,0), switches to the _FFFFFF files.
            if (System.Windows.SystemParameters.HighContrast)
            {
                // A window color other than white gets the light images.
                Color bgColor = System.Windows.SystemColors.WindowColor;
                if (bgColor.R != 255 || bgColor.G != 255 || bgColor.B != 255)
                {
                    HelpButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Help_FFFFFF.png";
                    AboutButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Info_FFFFFF.png";
                    SyncButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Synchronize_FFFFFF.png";
                }
                else
                {
                    HelpButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png";
                    AboutButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Info_00000.png";
                    SyncButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Synchronize_000000.png";
                }
            }
            else
            {
                HelpButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png";
                AboutButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Info_00000.png";
                SyncButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Synchronize_000000.png";
            }

            // For a non-local printer the Sync button is collapsed, so it takes no layout space.
            if (!this._bIsLocalPrinter)
            {
                this.Sync.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Registered last, after the initial text is set; from then on, changes arrive through
            // ProcessStringRequestValueChanged.
            viewModelServices.GetStringRequestManager().RegisterStringRequestListener(StringRequest.SENSOR_DATA, this);
        }


        /// <summary>
        /// ContentRendered fires after the first render. Unlike the property getter, this handler
        /// tolerates a missing InitializedCommand and then does nothing.
        /// </summary>
        private void MainWindow_ContentRendered(object sender, EventArgs e)
        {
            // We need to notify that we are finished initializing
            //  The implementing app can wait until we are done initializing before we are shown
            if (_initializedCommand != null)
            {
                _initializedCommand.Execute(null);
            }
        }
        public override void SetParent(IntPtr windowParent)
        {
            // Sets the Win32 owner from a raw handle, so the window can be owned by a non-WPF
            // parent window.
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
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs for every close attempt and never sets e.Cancel, so the close always goes
            // ahead.
            _closeCommand.Execute(null);
        }
        private void VersionClick_Handler(object sender, RoutedEventArgs e)
        {
            // The request carries both the about-dialog action and a dialog name string for the
            // handler.
            ActionData action = new ActionData();
            action.Request = ActionRequest.SHOW_ABOUT_DIALOG;
            action.Dialog = "about-box-dialog";

            _actionCenter.TakeAction(action);
        }

        private void AutoConfigRefreshClick_Handler(object sender, RoutedEventArgs e)
        {
            // The wait cursor is shown for the whole synchronous TakeAction call, then cleared so
            // normal per-control cursors return.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            ActionData action = new ActionData();
            action.Request = ActionRequest.SENSOR_REFRESH;

            _actionCenter.TakeAction(action);

            System.Windows.Input.Mouse.OverrideCursor = null;
        }
        #endregion

        #region IStringRequestListener
        /// <summary>
        /// Only SENSOR_DATA is registered, so the request argument is not inspected. It updates the
        /// same two targets that Initialize seeded.
        /// </summary>
        public void ProcessStringRequestValueChanged(StringRequest request, string displayString)
        {
            this.AutoConfigSyncMsg.Text = displayString;
            this.Sync.SetValue(AutomationProperties.NameProperty, displayString);
        }
        #endregion
    }
}
