/*
 * Shows a dialog window with OK, Cancel and Help buttons plus up to two image buttons described by
 * the DialogData's Buttons list. The constructor sizes the window, then fills in the image
 * buttons' images, tooltips and enabled flags and the OK and Cancel texts; Initialize, called
 * later, binds the commands and picks the help icon. An image button either passes its action to
 * the action handler or, for a units button, opens a menu that switches between millimetres and
 * inches, stores the choice in the is-metric-units setting and refreshes the tooltip. The window
 * listens to the state manager for each button's StateId and re-reads every button's enabled state
 * on any change.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.ViewModel.Data;

namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDOkCancelDialogTemplate : DialogWindowBase, INotifyPropertyChanged, IStateChangeListener
    {
        /// <summary>
        /// Current unit choice: starts true, is reloaded from the is-metric-units setting whenever
        /// a units tooltip is built, and is changed by the units menu.
        /// </summary>
        private bool _isMM = true;
        /// <summary>
        /// Data for the first and second entries of _data.Buttons; a slot stays null when the list
        /// is null or has fewer entries.
        /// </summary>
        private DialogButton _dialogButton1;
        private DialogButton _dialogButton2;

        /// <summary>
        /// Created and resolved by InitializeTooltipString for a units button; their DisplayString
        /// values label the units menu items and identify which one was picked.
        /// </summary>
        private StringData _mmStringData;
        private StringData _inchesStringData;

        private BitmapImage _dialogImage1;
        private BitmapImage _dialogImage2;
        private string _dialogTooltip1;
        private string _dialogTooltip2;
        private string _okButtonText;
        private string _cancelButtonText;

        /// <summary>
        /// Both start enabled; UpdateButtonStates turns a flag off only for a button whose state is
        /// DISABLED.
        /// </summary>
        private bool _button1IsEnabled = true;
        private bool _button2IsEnabled = true;

        /// <summary>
        /// Relies on the base constructor having stored data and viewModelServices in _data and
        /// _viewModelServices, which the button setup below reads.
        /// </summary>
        public VDOkCancelDialogTemplate(DialogData data, IViewModelServices viewModelServices, int totalColumns = 1) : base(data, viewModelServices)
        {
            InitializeComponent();

            // Points the grid's bindings at this window so the image, tooltip, enabled and text
            // properties below resolve.
            WindowGrid.DataContext = this;

            // Width rules run in order: two columns set APP_WINDOW_WIDTH, then WIDE multiplies
            // whatever width stands by 1.5, so a wide two-column dialog ends at 1.5 times
            // APP_WINDOW_WIDTH. Any other column count leaves the width unchanged.
            if (totalColumns == 2)
            {
                Width = VDConstants.APP_WINDOW_WIDTH;
            }

            if (data.Width == DialogData.WidthType.WIDE)
            {
                Width = Width * 1.5;
            }

            InitializeButtons();
            InitializeButtonText();
        }

        /// <summary>
        /// Unlike the other properties, the image setters raise PropertyChanged even when the value
        /// is unchanged.
        /// </summary>
        public BitmapImage DialogImage1
        {
            get { return _dialogImage1; }
            protected set
            {
                _dialogImage1 = value;
                OnPropertyChanged("DialogImage1");
            }
        }
        public BitmapImage DialogImage2
        {
            get { return _dialogImage2; }
            protected set
            {
                _dialogImage2 = value;
                OnPropertyChanged("DialogImage2");
            }
        }
        public string DialogTooltip1
        {
            get { return _dialogTooltip1; }
            protected set
            {
                if (_dialogTooltip1 != value)
                {
                    _dialogTooltip1 = value;
                    OnPropertyChanged("DialogTooltip1");
                }
            }
        }
        public string DialogTooltip2
        {
            get { return _dialogTooltip2; }
            protected set
            {
                if (_dialogTooltip2 != value)
                {
                    _dialogTooltip2 = value;
                    OnPropertyChanged("DialogTooltip2");
                }
            }
        }
        public bool Button1IsEnabled
        {
            get { return _button1IsEnabled; }
            protected set
            {
                if (_button1IsEnabled != value)
                {
                    _button1IsEnabled = value;
                    OnPropertyChanged("Button1IsEnabled");
                }
            }
        }
        public bool Button2IsEnabled
        {
            get { return _button2IsEnabled; }
            protected set
            {
                if (_button2IsEnabled != value)
                {
                    _button2IsEnabled = value;
                    OnPropertyChanged("Button2IsEnabled");
                }
            }
        }
        public string OkButtonText
        {
            get { return _okButtonText; }
            protected set
            {
                if (_okButtonText != value)
                {
                    _okButtonText = value;
                    OnPropertyChanged("OkButtonText");
                }
            }
        }
        public string CancelButtonText
        {
            get { return _cancelButtonText; }
            protected set
            {
                if (_cancelButtonText != value)
                {
                    _cancelButtonText = value;
                    OnPropertyChanged("CancelButtonText");
                }
            }
        }

        /// <summary>
        /// Set only by Initialize and, unlike the properties above, raises no PropertyChanged.
        /// </summary>
        public string HelpButtonSource { get; private set; }

        /// <summary>
        /// Ok always receives okCommand; Cancel and Help are hidden when their command is null, and
        /// Hidden, unlike Collapsed, still reserves their layout space.
        /// </summary>
        public override void Initialize(IActionHandler actionHandler, RelayCommand okCommand, RelayCommand cancelCommand, RelayCommand helpCommand)
        {
            base.Initialize(actionHandler, okCommand, cancelCommand, helpCommand);

            Ok.Command = okCommand;
            
            if (cancelCommand != null)
            {
                Cancel.Command = cancelCommand;
            }
            else
            {
                Cancel.Visibility = Visibility.Hidden;
            }

            if (helpCommand != null)
            {
                Help.Command = helpCommand;

            }
            else
            {
                Help.Visibility = Visibility.Hidden;
            }

            // The FFFFFF help image is chosen only in high contrast with a window background other
            // than pure white (R, G and B all 255); every other case uses the 00000 image.
            if (SystemParameters.HighContrast)
            {
                System.Windows.Media.Color windowColor = SystemColors.WindowColor;

                if (windowColor.R != 255 || windowColor.G != 255 || windowColor.B != 255)
                {
                    HelpButtonSource = "/belvinor-uiservices;component/Images/UI_Buttons_16_Help_FFFFFF.png";
                }
                else
                {
                    HelpButtonSource = "/belvinor-uiservices;component/Images/UI_Buttons_16_Help_00000.png";
                }
            }
            else
            {
                HelpButtonSource = "/belvinor-uiservices;component/Images/UI_Buttons_16_Help_00000.png";
            }
        }

        public override Panel GetContentPanel()
        {
            return ContentPanel;
        }

        /// <summary>
        /// Each click handler passes its own slot's button data, button element and context menu to
        /// HandleClick.
        /// </summary>
        private void DialogButton1Click_Handler(object sender, RoutedEventArgs e)
        {
            HandleClick(_dialogButton1, DialogButton1, Button1ContextMenu);
        }

        private void DialogButton2Click_Handler(object sender, RoutedEventArgs e)
        {
            HandleClick(_dialogButton2, DialogButton2, Button2ContextMenu);
        }

        /// <summary>
        /// ACTION buttons forward their action, UNITS buttons rebuild and open the units menu, and
        /// any other type does nothing. A units click depends on InitializeTooltipString having
        /// already created _mmStringData and _inchesStringData for this button.
        /// </summary>
        private void HandleClick(DialogButton buttonData, Button button, ContextMenu contextMenu)
        {
            if (buttonData.Type == DialogButton.DialogButtonType.ACTION)
            {
                _actionHandler.TakeAction(buttonData.Action);
            }
            else if (buttonData.Type == DialogButton.DialogButtonType.UNITS)
            {
                // Cleared first because the menu is rebuilt on every click; without this each
                // click would add two more items.
                contextMenu.Items.Clear();
                MenuItem menuItem = new MenuItem();
                menuItem.Header = _mmStringData.DisplayString;
                menuItem.DataContext = menuItem;
                menuItem.IsChecked = _isMM;
                menuItem.Click += new RoutedEventHandler(menuItem_Click);
                contextMenu.Items.Add(menuItem);
                menuItem = new MenuItem();
                menuItem.Header = _inchesStringData.DisplayString;
                menuItem.DataContext = menuItem;
                menuItem.IsChecked = !_isMM;
                menuItem.Click += new RoutedEventHandler(menuItem_Click);
                contextMenu.Items.Add(menuItem);
                // Anchors the menu below the button instead of at the mouse position, WPF's
                // default for context menus.
                button.ContextMenu.PlacementTarget = button;
                button.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                button.ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Any header other than the millimetre string counts as inches. For example, picking the
        /// inches item sets _isMM false, writes false to is-metric-units and switches the tooltip
        /// to the inches text.
        /// </summary>
        private void menuItem_Click(object sender, RoutedEventArgs e)
        {
            string selected = (sender as MenuItem).Header.ToString();
            _isMM = selected == _mmStringData.DisplayString;
            _viewModelServices.SetSettingsBool(_isMM, "is-metric-units");
            UpdateUnitsTooltip();
        }

        /// <summary>
        /// Checks button 1 first, so only one units tooltip is refreshed. InitializeTooltipString
        /// re-reads the setting that was just written, which keeps _isMM and the tooltip in step.
        /// </summary>
        private void UpdateUnitsTooltip()
        {
            if (_dialogButton1.Type == DialogButton.DialogButtonType.UNITS)
            {
                DialogTooltip1 = InitializeTooltipString(_dialogButton1);
            }
            else if (_dialogButton2.Type == DialogButton.DialogButtonType.UNITS)
            {
                DialogTooltip2 = InitializeTooltipString(_dialogButton2);
            }
        }

        /// <summary>
        /// A null override gives the default resource text; otherwise the override is passed
        /// through the string request manager before its DisplayString is read.
        /// </summary>
        private void InitializeButtonText()
        {
            if (_data.OkButtonStringOverride == null)
            {
                OkButtonText = TextResources.TextResources.IDS_OK;
            }
            else
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.OkButtonStringOverride);
                OkButtonText = _data.OkButtonStringOverride.DisplayString;
            }

            if (_data.CancelButtonStringOverride == null)
            {
                CancelButtonText = TextResources.TextResources.IDS_CANCEL;
            }
            else
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.CancelButtonStringOverride);
                CancelButtonText = _data.CancelButtonStringOverride.DisplayString;
            }
        }
        private void InitializeButtons()
        {
            // With no button list both image buttons are hidden and setup stops, so no listener is
            // registered and UpdateButtonStates, which indexes _data.Buttons, never runs.
            if (_data.Buttons == null)
            {
                DialogButton1.Visibility = Visibility.Hidden;
                DialogButton2.Visibility = Visibility.Hidden;
                return;
            }

            // Only entries 0 and 1 get an image, a tooltip and a slot, but every entry with a
            // StateId registers this window as a state listener.
            for (int i = 0; i < _data.Buttons.Count; i++)
            {
                var buttonData = _data.Buttons[i];

                if (i == 0)
                {
                    // The image path is adjusted for high contrast before it becomes a relative
                    // URI.
                    DialogImage1 = new BitmapImage(new Uri(HighContrastConversion(buttonData.Image), UriKind.Relative));
                    DialogTooltip1 = InitializeTooltipString(buttonData);
                    _dialogButton1 = buttonData;
                }
                else if (i == 1)
                {
                    DialogImage2 = new BitmapImage(new Uri(HighContrastConversion(buttonData.Image), UriKind.Relative));
                    DialogTooltip2 = InitializeTooltipString(buttonData);
                    _dialogButton2 = buttonData;
                }

                if (buttonData.StateId != null)
                {
                    _viewModelServices.GetStateManager().AddListener(buttonData.StateId, this);
                }
            }

            // Special case:  if there is only one button we should hide the second.
            if (_data.Buttons.Count == 0)
            {
                DialogButton1.Visibility = Visibility.Hidden;
            }
            if (_data.Buttons.Count <= 1)
            {
                DialogButton2.Visibility = Visibility.Hidden;
            }

            // Sets the initial enabled flags; later state changes update them through
            // OnStateChanged.
            UpdateButtonStates();
        }

        /// <summary>
        /// Acts only in high contrast with a non-white window background and only on
        /// "UI_Buttons_16_" paths. A path containing "000000", or else "00000", gets it replaced by
        /// "FFFFFF". Paths outside high contrast come back unchanged.
        /// </summary>
        private string HighContrastConversion(string buttonDataImage)
        {
            if (SystemParameters.HighContrast)
            {
                // The six-zero test comes first because any six-zero path also contains five
                // zeros. Replacing five zeros in "UI_Buttons_16_A_000000.png" would give
                // "UI_Buttons_16_A_FFFFFF0.png" instead of "UI_Buttons_16_A_FFFFFF.png".
                if (buttonDataImage.Contains("UI_Buttons_16_") && buttonDataImage.Contains("000000"))
                {
                    System.Windows.Media.Color windowColor = SystemColors.WindowColor;

                    if (windowColor.R != 255 || windowColor.G != 255 || windowColor.B != 255)
                    {
                        return buttonDataImage.Replace("000000", "FFFFFF");
                    }
                }
                else if (buttonDataImage.Contains("UI_Buttons_16_") && buttonDataImage.Contains("00000"))
                {
                    System.Windows.Media.Color windowColor = SystemColors.WindowColor;

                    if (windowColor.R != 255 || windowColor.G != 255 || windowColor.B != 255)
                    {
                        return buttonDataImage.Replace("00000", "FFFFFF");
                    }
                }
            }

            return buttonDataImage;
        }

        /// <summary>
        /// ACTION buttons use their resolved Tooltip. UNITS buttons recreate both unit strings,
        /// reload _isMM from is-metric-units and return the text of the current unit. Any other
        /// type gets an empty tooltip.
        /// </summary>
        private string InitializeTooltipString(DialogButton buttonData)
        {
            if(buttonData.Type == DialogButton.DialogButtonType.ACTION)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(buttonData.Tooltip);
                return buttonData.Tooltip.DisplayString;
            }
            else if (buttonData.Type == DialogButton.DialogButtonType.UNITS)
            {
                _mmStringData = new StringData();
                _mmStringData.BaseString = "IDS_MM";
                _mmStringData.Request = StringRequest.NONE;
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_mmStringData);

                _inchesStringData = new StringData();
                _inchesStringData.BaseString = "IDS_INCHES";
                _inchesStringData.Request = StringRequest.NONE;
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_inchesStringData);

                _isMM = _viewModelServices.GetSettingBool("is-metric-units").Value;

                if (_isMM)
                {
                    return _mmStringData.DisplayString;
                }
                else
                {
                    return _inchesStringData.DisplayString;
                }
            }

            return "";
        }

        /// <summary>
        /// A button is disabled only when its state is DISABLED, and any other state enables it.
        /// Buttons without a StateId keep their current flag, and a StateId on an entry past index
        /// 1 trips the debug assertion.
        /// </summary>
        private void UpdateButtonStates()
        {
            for (int i = 0; i < _data.Buttons.Count; i++)
            {
                var buttonData = _data.Buttons[i];

                if (buttonData.StateId != null)
                {
                    switch (i)
                    {
                        case 0:
                            Button1IsEnabled = ! (_viewModelServices.GetStateManager().GetStateForId(buttonData.StateId) == StateEnum.DISABLED); 
                            break;
                        case 1:
                            Button2IsEnabled = !(_viewModelServices.GetStateManager().GetStateForId(buttonData.StateId) == StateEnum.DISABLED);
                            break;

                        default:
                            ObrefenDebug.Assert(false, "Unhandled button index " + i + " in UpdateButtonStates()");
                            break;
                    }
                }                 
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the handler first so an unsubscribe on another thread between the null check
            // and the call can't leave a null delegate.
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                var arguments = new PropertyChangedEventArgs(propertyName);
                eventHandler(this, arguments);
            }
        }

        /// <summary>
        /// Ignores which state changed and its new value, and re-reads every button's state
        /// instead; the setters raise PropertyChanged only when a flag actually flips.
        /// </summary>
        public void OnStateChanged(string stateId, StateEnum eState)
        {
            UpdateButtonStates();
        }
    }
}
