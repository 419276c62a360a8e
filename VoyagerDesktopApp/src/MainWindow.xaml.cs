using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopApp
{
    /// <summary>
    /// The main window with the mode buttons and the content panel.
    /// </summary>
    public partial class MainWindow : VoyagerDesktopUIServices.View.MainWindowBase, IActionTaker
    {
        private VoyagerDesktopUIServices.View.PresetsMenuUtility _menuUtility;
        private IActionHandler _actionCenter;
        private IViewModelServices _viewModelServices;

        #region Constructor

        public MainWindow()
        {
            if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                //Add RightToLeft layout support when the Windows culture is Right-toLeft type.
                FlowDirection = FlowDirection.RightToLeft;
            }
            InitializeComponent();

            // The panels stay hidden until initUponFullInitialization knows the active mode, so
            // One Touch does not show the bottom buttons first.
            ModeButtonStackPanel.Visibility = Visibility.Collapsed;
            BottomLeftButtonPanel.Visibility = Visibility.Collapsed;
            OkCancelPanel.Visibility = Visibility.Collapsed;

            //Set the data context of WindowGrid to current windows 
            WindowGrid.DataContext = this;

            // Use the same color as the Windows 8 title bar
            if ((System.Environment.OSVersion.Version.Major >= 6 && System.Environment.OSVersion.Version.Minor >= 2) || System.Environment.OSVersion.Version.Major >= 10)
            {
                // Versions 6.2 and 6.3, or any major version 10 or above, get the accent brush;
                // 6.0 and 6.1 keep the default banner background.
                BannerGrid.Background = VoyagerDesktopUtilities.WindowHelper.GetAccentColorBrush();
            }

            // _helpCommand is still null here. The HelpCommand setter binds the button when a
            // command is assigned.
            Help.Command = _helpCommand;

            if (SystemParameters.HighContrast)
            {
                // Use white icons unless the high contrast window background is white
                Color windowColor = System.Windows.SystemColors.WindowColor;
                // Any high-contrast window background other than pure white gets white icons.
                // Alpha is not compared.
                if (windowColor.R != 255 || windowColor.G != 255 || windowColor.B != 255)
                {
                    // These auto-properties raise no change notification, so only values set
                    // before the bindings read them reach the images.
                    this.HelpButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Help_FFFFFF.png";
                    this.AboutButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Info_FFFFFF.png";
                    this.AdvancedButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_More_FFFFFF.png";

                    this.JobNotesButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_JobNotes_FFFFFF.png";
                    this.PresetsDropDownArrowButtonSource = "/belvinor-UIServices;component/Images/UI_Element_DownArrow_FFFFFF.png";
                }
                else
                {
                    this.HelpButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png";
                    this.AboutButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Info_00000.png";
                    this.AdvancedButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_More_000000.png";

                    this.JobNotesButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_JobNotes_00000.png";
                    this.PresetsDropDownArrowButtonSource = "/belvinor-UIServices;component/Images/UI_Element_DownArrow_000000.png";
                }
            }
            else
            {
                this.HelpButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Help_00000.png";
                this.AboutButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_Info_00000.png";
                this.AdvancedButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_More_000000.png";

                this.JobNotesButtonSource = "/belvinor-UIServices;component/Images/UI_Buttons_16_JobNotes_00000.png";
                this.PresetsDropDownArrowButtonSource = "/belvinor-UIServices;component/Images/UI_Element_DownArrow_000000.png";
            }
            // LogCurrentSettings is a static command, so this gesture goes into a collection
            // shared by every window instance.
            GlobalCommands.LogCurrentSettings.InputGestures.Add(new KeyGesture(Key.L, ModifierKeys.Control | ModifierKeys.Shift));
            this.Loaded += MainWindow_Loaded;
        }
        #endregion Constructor

        #region Event handlers

        private RelayCommand _helpCommand;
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
                Help.Command = _helpCommand;
            }
        }

        private RelayCommand _okCommand;
        public override ICommand OkCommand
        {
            get
            {
                ObrefenDebug.Assert(_okCommand != null);
                return _okCommand;
            }
            set
            {
                // Only a RelayCommand is kept. Any other ICommand is stored, and bound to the
                // button, as null; the other command setters do the same.
                _okCommand = value as RelayCommand;
                Ok.Command = _okCommand;
            }
        }

        private RelayCommand _cancelCommand;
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

        private RelayCommand _closeCommand;
        public override ICommand CloseCommand
        {
            get
            {
                ObrefenDebug.Assert(_closeCommand != null);
                return _closeCommand;
            }
            set
            {
                // This command is not bound to a button; it runs when the window closes and on
                // Escape in One Touch mode.
                _closeCommand = value as RelayCommand;
            }
        }

        private RelayCommand _initializedCommand;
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

        #endregion Event handlers

        #region other stuff

        public string HelpButtonSource { get; private set; }
        public string AboutButtonSource { get; private set; }
        public string AdvancedButtonSource { get; private set; }
        public string JobNotesButtonSource { get; private set; }
        public string PresetsDropDownArrowButtonSource { get; private set; }
        /// <summary>
        /// This is read only in initUponFullInitialization to hide One Touch, so it must be set
        /// before Initialize; later changes have no effect.
        /// </summary>
        public bool isModalDialog { get; set; }

        public override Panel GetContentPanel()
        {
            return ContentPanel;
        }

        /// <summary>
        /// This runs on every close request, and e is never cancelled here.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            if (_closeCommand != null)
            {
                _closeCommand.Execute(null);
            }
        }

        /// <summary>
        /// Complete the initialization of the main window class
        /// </summary>
        /// <param name="actionCenter">Reference to the action center.</param>
        /// <param name="viewModelServices">Reference to the subsystem that activates properties and actions in the view model.</param>
        override public void Initialize(IActionHandler actionCenter, IViewModelServices viewModelServices)
        {
            // ContentRendered fires only on the first render, so Initialize has to run before the
            // window is first shown or InitializedCommand never executes.
            this.Closing += MainWindow_Closing;
            this.ContentRendered += MainWindow_ContentRendered;

            _actionCenter = actionCenter;
            _viewModelServices = viewModelServices;
            _menuUtility = new VoyagerDesktopUIServices.View.PresetsMenuUtility(viewModelServices);

            initUponFullInitialization();
        }

        /// <summary>
        /// Things we can't do until later in the initialization sequence
        /// </summary>
        private void initUponFullInitialization()
        {
            // Without view model services, the mode buttons and both button panels stay collapsed.
            if (_viewModelServices != null)
            {
                // Job Notes?
                bool bSupportJobNotes = false;
                JobNotesUtility jobNotesUtility = _viewModelServices.GetJobNotesUtility();
                if (jobNotesUtility != null)
                {
                    if (jobNotesUtility.IsJobNotesSupported())
                    {
                        bSupportJobNotes = true;
                    }
                }
                JobNotes.Visibility = bSupportJobNotes ? Visibility.Visible : Visibility.Collapsed;

                // Fax availability
                bool bSupportFax = false;
                var faxServices = _viewModelServices.GetFaxServices();
                if (faxServices != null)
                {
                    bSupportFax = faxServices.IsFaxSupported();
                }
                FaxButton.Visibility = bSupportFax ? Visibility.Visible : Visibility.Collapsed;
                OneTouchButton.Visibility = isModalDialog ? Visibility.Collapsed : Visibility.Visible;

                // Checking the radio button raises ModeButton_Checked, so this sends MODE_SELECT
                // for the persisted mode. _actionCenter must already be assigned, as it is in
                // Initialize.
                UIMode initialMode = SelectInitialModeButton();

                _viewModelServices.GetActionCenter().RegisterActionTaker(ActionRequest.ONE_TOUCH, this);

                ModeButtonStackPanel.Visibility = Visibility.Visible;
                // This repeats what the Checked handler does, so the panels are right even if
                // actionCenter was passed as null and the handler returned early.
                UpdateButtonPanelVisibilityForCurrentMode(initialMode);
            }
        }

        private void UpdateButtonPanelVisibilityForCurrentMode(UIMode currentMode)
        {
            BottomLeftButtonPanel.Visibility = currentMode == UIMode.ONE_TOUCH ?
                Visibility.Collapsed : Visibility.Visible;
            OkCancelPanel.Visibility = currentMode == UIMode.ONE_TOUCH ?
                Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// When the content is rendered for the first time,
        /// execute the "window initialized" command to indicate the window is initialized.
        /// </summary>
        private void MainWindow_ContentRendered(object sender, EventArgs e)
        {
            if (_initializedCommand != null)
            {
                _initializedCommand.Execute(null);
            }
        }

        /// <summary>
        /// Sets the parent for a window
        /// </summary>
        /// <param name="windowParent">The parent for the window.</param>
        override public void SetParent(IntPtr windowParent)
        {
            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(this);
            helper.Owner = windowParent;
        }

        /// <summary>
        /// Show the window.
        /// </summary>
        override public void ShowWindow()
        {
            Show();
        }

        /// <summary>
        /// Hide the window.
        /// </summary>
        override public void HideWindow()
        {
            Hide();
        }

        /// <summary>
        /// Set the title of the window.
        /// </summary>
        /// <param name="sTitle">The title to show for the window.</param>
        override public void SetWindowTitle(string sTitle)
        {
            Title = sTitle;
        }

        /// <summary>
        /// Select the mode button (Print/Fax/One Touch) that corresponds to the
        /// current UI mode in the persisted settings.
        /// </summary>
        /// <returns>The current UI mode.</returns>
        private UIMode SelectInitialModeButton()
        {
            UIMode initialMode = GetCurrentMode();

            // One Touch is hidden in a modal dialog, so Print is selected instead.
            if (isModalDialog && initialMode == UIMode.ONE_TOUCH)
            {
                initialMode = UIMode.PRINT;
            }

            switch (initialMode)
            {
                case UIMode.FAX:
                    FaxButton.IsChecked = true;
                    break;
                case UIMode.ONE_TOUCH:
                    OneTouchButton.IsChecked = true;
                    break;
                // Any mode besides FAX and ONE_TOUCH falls back to Print.
                default:
                    PrintButton.IsChecked = true;
                    break;
            }

            return initialMode;
        }

        private UIMode GetCurrentMode()
        {
            UIMode initialMode = UIMode.PRINT;

            // Without application services, the mode is PRINT.
            if (_viewModelServices.GetApplicationServices() != null)
            {
                initialMode = _viewModelServices.GetApplicationServices().GetUIMode();
            }
            return initialMode;
        }

        #region Mode Button Event Handlers

        /// <summary>
        /// When the user clicks the Advanced button, tell the action
        /// processor to show the Advanced dialog.
        /// </summary>
        private void btn_Advanced_Click_1(object sender, RoutedEventArgs e)
        {
            ActionData data = new ActionData();
            data.Request = ActionRequest.ADVANCED_SETUP;
            data.Dialog = "advanced-dialog";
            _actionCenter.TakeAction(data);
        }

        /// <summary>
        /// When the user clicks the JobNotes button, tell the action processor to show the JobNotes dialog.
        /// </summary>
        private void btn_JobNotes_Click_1(object sender, RoutedEventArgs e)
        {
            ActionData data = new ActionData();
            data.Request = ActionRequest.SHOW_DIALOG;
            data.Dialog = "jobnotes-dialog";
            _actionCenter.TakeAction(data);
        }

        /// <summary>
        /// Handle the "About box" button
        /// </summary>
        private void VersionClick_Handler(object sender, RoutedEventArgs e)
        {
            ActionData data = new ActionData();
            data.Request = ActionRequest.SHOW_DIALOG;
            data.Dialog = "about-box-dialog";
            _actionCenter.TakeAction(data);
        }

        private void LogCurrentSettingsCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (_LogCurrentSettings != null)
            {
                _LogCurrentSettings(this, null);
            }
        }

        #endregion Mode Button Event Handlers

        /// <summary>
        /// Handle checking one of the PRINT/FAX/ONETOUCH button
        /// </summary>
        private void ModeButton_Checked(object sender, RoutedEventArgs e)
        {
            // Before Initialize the action center is null, so checks made then send nothing and
            // leave the panels as they are.
            if (_actionCenter == null) return;

            string mode = "";
            UIMode uiMode = UIMode.PRINT;

            // Select the right mode for the button that was clicked
            RadioButton btn = sender as RadioButton;
            if (btn == OneTouchButton)
            {
                mode = "ONETOUCH";
                uiMode = UIMode.ONE_TOUCH;
            }
            else if (btn == PrintButton)
            {
                mode = "PRINT";
            }
            else if (btn == FaxButton)
            {
                mode = "FAX";
                uiMode = UIMode.FAX;
            }

            // A sender other than the three mode buttons sends no request but still shows the
            // panels as for Print.
            if (mode.Length > 0)
            {
                // Tell the main processor about the mode selection
                ActionData data = new ActionData();
                data.Request = ActionRequest.MODE_SELECT;
                data.Param = mode;
                _actionCenter.TakeAction(data);
            }

            // Update the button panel visibility
            UpdateButtonPanelVisibilityForCurrentMode(uiMode);
        }

        /// <summary>
        /// When the user clicks on the Presets button, pop up the list of known presets
        /// </summary>
        private void OnOpenPresets(object sender, RoutedEventArgs e)
        {
            // Build up the preset dialog from the published items
            _menuUtility.BuildPresetsMenu(PresetsContextMenu, Presets);
        }

        private void OnKeyDownHandler(object sender, KeyEventArgs e)
        {
            if (Key.Escape == e.Key)
            {
                // The mode comes from the application services, not from the checked radio button.
                // Escape does nothing outside One Touch.
                if (GetCurrentMode() == UIMode.ONE_TOUCH)
                {
                    //cancel one touch
                    if (_closeCommand != null)
                    {
                        _closeCommand.Execute(null);
                    }
                }
            }
        }

        #region IActionTaker

        /// <summary>
        /// Do something with the given action request.
        /// </summary>
        public bool TakeAction(ActionData actionData)
        {
            // ONE_TOUCH is the only request this taker is registered for, in
            // initUponFullInitialization.
            ObrefenDebug.Assert(actionData.Request == ActionRequest.ONE_TOUCH);
            // Handle OST request
            if (_viewModelServices != null)
            {
                _viewModelServices.GetALHandler().SetOneTouchMode(true);
            }
            //Delay ONE_TOUCH execution after Mainwindow become visible.
            this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // This runs later on the dispatcher, and OkCommand must have been set by then
                    // or this throws.
                    _okCommand.Execute(null);
                }
            ));
            return true;
        }
        #endregion

        /// <summary>
        /// When the main window loads, set the first frame of the mode button
        /// storyboards to the actual label widths and make the mode buttons
        /// equal width.  This is hooked on the main window loaded event, because
        /// there is no measure available before the main window is loaded.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Update First frame of storyboards to actual widths of the labels.

            Storyboard storyboard;
            DoubleAnimationUsingKeyFrames animation;

            // One Touch Button
            storyboard = Resources["OneTouchChecked"] as Storyboard;
            // Each storyboard resource must keep a DoubleAnimationUsingKeyFrames as its first
            // child; otherwise the cast gives null and the next line throws.
            animation = storyboard.Children[0] as DoubleAnimationUsingKeyFrames;
            // The zero-time key frame holds the label Width at this value once its button is
            // checked, so the checked label keeps its measured natural width. Until Loaded runs,
            // the frame value is 0.
            animation.KeyFrames[0].Value = OneTouchButtonText.ActualWidth;

            // Print Button
            storyboard = Resources["PrintChecked"] as Storyboard;
            animation = storyboard.Children[0] as DoubleAnimationUsingKeyFrames;
            animation.KeyFrames[0].Value = PrintButtonText.ActualWidth;

            // Fax Button
            storyboard = Resources["FaxChecked"] as Storyboard;
            animation = storyboard.Children[0] as DoubleAnimationUsingKeyFrames;
            animation.KeyFrames[0].Value = FaxButtonText.ActualWidth;


            // Find the width of the widest button
            double maxWidth = PrintButton.ActualWidth;
            if (FaxButton.ActualWidth > maxWidth) maxWidth = FaxButton.ActualWidth;
            if (OneTouchButton.ActualWidth > maxWidth) maxWidth = OneTouchButton.ActualWidth;

            // If the button widths are less than 119 pixels (arbitrarily chosen), set
            // them all to the widest width.
            const double minWidth = 119;

            // Widths are evened out only when every button is narrower than 119. For example,
            // Print 80, Fax 70 and One Touch 100 give all three a width of 100; if One Touch were
            // 130, each would keep its own width.
            if (maxWidth < minWidth)
            {
                PrintButton.Width = maxWidth;
                FaxButton.Width = maxWidth;
                OneTouchButton.Width = maxWidth;
            }
        }

        #endregion Other Stuff
    }
}
