/*
 * Hosts the fax settings UI in a WPF window whose commands are injected through overridden
 * properties; the OK and Cancel setters also bind their buttons. Initialize must be called before
 * use: it routes Closing to the close command and ContentRendered to the initialized command, asks
 * for the current last-sync string, picks a help icon for the contrast theme and registers the
 * window as a listener for that string. Once loaded, the window centres itself vertically and
 * takes focus.
 */
using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System;
using System.Windows.Interop;
using System.Globalization;
using System.Windows.Media;

namespace ValmeLio
{
    public partial class FaxMainWindow : View.JobEventManagerWindowBase, IStringRequestListener
    {
        /// <summary>
        /// These fields are filled only through the overridden property setters; the getters assert
        /// that they were set.
        /// </summary>
        private RelayCommand _helpCommand;
        private RelayCommand _okCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _closeCommand;
        private RelayCommand _initializedCommand;
        private IActionHandler _actionCenter;
        public double ScreenWidth
        {
            get;
            set;
        }
        // Public event is wrapped with this property
        public override RelayCommand HelpCommand
        {
            get
            {
                ObrefenDebug.Assert(_helpCommand != null);
                return _helpCommand;
            }

            set
            {
                // Unlike OK and Cancel, the help setter binds no button.
                _helpCommand = value;
            }
        }

        public override ICommand OkCommand
        {
            get
            {
                ObrefenDebug.Assert(_okCommand != null);
                return _okCommand;
            }
            set
            {
                // The as-cast yields null for any ICommand that is not a RelayCommand, and that
                // null is bound to the button as well.
                _okCommand = value as RelayCommand;
                Ok.Command = _okCommand;
            }
        }
        public override ICommand CancelCommand
        {
            get
            {
                ObrefenDebug.Assert(_cancelCommand != null);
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
                ObrefenDebug.Assert(_closeCommand != null);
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
                ObrefenDebug.Assert(_initializedCommand != null);
                return _initializedCommand;
            }

            set
            {
                _initializedCommand = value as RelayCommand;
            }
        }

        /// <summary>
        /// Set by SetImages and again by Initialize; whichever runs later decides the icon.
        /// </summary>
        public string HelpButtonSource { get; private set; }

        public FaxMainWindow()
        {
            // Add shortcut keys to resize command.
            GlobalCommands.ResizeCommand.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Control | ModifierKeys.Shift));

            // Flow direction is set before InitializeComponent, so the content is laid out
            // right-to-left from the start.
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                this.FlowDirection = FlowDirection.RightToLeft;

            InitializeComponent();
            // Bindings under WindowGrid resolve against this window's properties, such as
            // HelpButtonSource.
            WindowGrid.DataContext = this;
            this.Loaded += MainWindow_Loaded;
        }


        public override System.Windows.Controls.Panel GetContentPanel()
        {
            return ContentPanel;
        }

        public override void SetImages(IViewModelServices viewModelServices)
        {
            HelpButtonSource = viewModelServices.GetImageUtility().GetImageSource(
                "/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png",
                "UI_Help");

        }

        public void CancelApp()
        {
            // Runs the cancel command directly, the same command the Cancel button is bound to.
            _cancelCommand.Execute(null);
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // Closing always runs the close command; the event args are untouched, so the close is
            // never cancelled here.
            _closeCommand.Execute(null);
        }


        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // ActualHeight is only known after layout, which is why this runs on Loaded. For
            // example, a 1080 screen and a 600-high window give Top = 240.
            this.Top = (SystemParameters.PrimaryScreenHeight - this.ActualHeight) / 2;
            this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            this.Activate();
            this.Focus();
        }

        public override void ResizeAsToolWindow()
        {
            // The width is fixed at 720, then the window is centred horizontally; a 1920-wide
            // screen gives Left = 600.
            this.Width = 720;
            this.WindowStyle = WindowStyle.ToolWindow;
            this.Left = (SystemParameters.PrimaryScreenWidth - this.Width) / 2;
        }

        public override void Initialize(IActionHandler actionCenter, IViewModelServices viewModelServices)
        {
            this.Closing += MainWindow_Closing;
            this.ContentRendered += MainWindow_ContentRendered;
            _actionCenter = actionCenter;
            // An empty StringData for AUTO_CONFIG_LAST_SYNC_MSG asks the string request manager to
            // fill in the current message from the handler registered for that request.
            StringData initStringData = new StringData("", StringRequest.AUTO_CONFIG_LAST_SYNC_MSG, false);
            viewModelServices.GetStringRequestManager().UpdateDisplayString(initStringData);
            // if the system visiual theme is black then display the white color help button
            if (SystemParameters.HighContrast)
            {
                Color windowTextColor = System.Windows.SystemColors.WindowColor;
                if (windowTextColor.R != 255 || windowTextColor.G != 255 || windowTextColor.B != 255)
                {
                    HelpButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Help_FFFFFF.png";
                }
                else
                {
                    HelpButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png";
                }
            }
            else
            {
                HelpButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png";
            }            

            // Registration comes after the initial request, so only later notifications reach
            // ProcessStringRequestValueChanged.
            viewModelServices.GetStringRequestManager().RegisterStringRequestListener(
                StringRequest.AUTO_CONFIG_LAST_SYNC_MSG, this);
            
        }

        private void MainWindow_ContentRendered(object sender, EventArgs e)
        {
            // The initialized command is optional; it runs once the content has rendered, if it
            // was set.
            if (_initializedCommand != null)
            {
                _initializedCommand.Execute(null);
            }
        }

        // Set the parentHandle to the handle of the owner
        public override void SetParent(IntPtr windowParent)
        {
            // Setting Owner to the native handle makes this WPF window owned by that native
            // window.
            System.Windows.Interop.WindowInteropHelper windowInteropHelper = new System.Windows.Interop.WindowInteropHelper(this);
            windowInteropHelper.Owner = windowParent;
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

        /// <summary>
        /// Nothing is done here because the displayed text is updated through binding.
        /// </summary>
        public void ProcessStringRequestValueChanged(StringRequest request, string displayString)
        {
            //automatically handled by binding, nothing to do.

        }
        private void CommandBinding_Executed_1(object sender, ExecutedRoutedEventArgs e)
        {

        }





    }
}
