/*
 * Shows a printer's status strip: an overall status icon and text, a job count, up to four toner
 * gauges and a row of tray icons with tooltips. The strip is bound to this object through the
 * template's DataContext. BuildPresentation stores the host panel and calls BuildUI, which creates
 * the template and fills it from the bidi utility. Unless the printer is in basic printing mode,
 * BuildUI also subscribes to device-status and job-queue change events that refresh the strip
 * later. If no bidi data exists yet, the strip is collapsed and an optional waiting message is
 * shown until data arrives or a 10-second timer gives up. Toner is a small notifying holder of one
 * gauge's image and tooltip text.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Globalization;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.ViewModel;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.View.Templates;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The template binds to the public properties below, so each setter that matters raises
    /// PropertyChanged through TileBase's OnPropertyChanged.
    /// </summary>
    class StatusTile : TileBase, ITile
    {
        /// <summary>
        /// Holds the queue length as text, or null when the queue is empty or unavailable, so the
        /// bound text is never "0".
        /// </summary>
        string _jobCount;
        string _printerStatus;
        BitmapImage _printerStatusImage;
        VDStatusTemplate _statusControl;
        TextBlock _messageControl;
        bool _showMessages;
        /// <summary>
        /// Non-null only while the waiting message is counting down. Both the tick handler and
        /// BidiDataChanged stop it and set it to null.
        /// </summary>
        DispatcherTimer _timer;
        /// <summary>
        /// Written by UpdateToner and read by UpdateTrays. It decides how many of the 10 strip rows
        /// remain for trays. It keeps its last value, starting at 0, when a refresh has no toner
        /// data.
        /// </summary>
        int m_VisibleTonerCount;
        /// <summary>
        /// Starts collapsed and stays so until the first UpdatePrinterStatus finds a qualifying
        /// fault.
        /// </summary>
        private Visibility _troubleshootingButtonVisibility = Visibility.Collapsed;
      
        #region Constructors

        /// <summary>
        /// showMessages only decides whether DisplayStateToUser runs when BuildUI finds no bidi
        /// data.
        /// </summary>
        public StatusTile(IViewModelServices viewModelServices, bool showMessages) : base(viewModelServices)
        {
            _showMessages = showMessages;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Assigned once in BuildUI. It raises no change notification.
        /// </summary>
        public string UpArrowSource { get; private set; }

        /// <summary>
        /// The four gauges are created fresh in BuildUI. UpdateToner then calls Update on these
        /// same objects, so the bindings keep pointing at them.
        /// </summary>
        public virtual Toner Cyan { get; protected set; }
        public virtual Toner Black { get; protected set; }
        public virtual Toner Magenta { get; protected set; }
        public virtual Toner Yellow { get; protected set; }

        /// <summary>
        /// Setter raises PropertyChanged only when the string actually differs.
        /// </summary>
        public string JobCount
        {
            get { return _jobCount; }
            protected set
            {
                if (_jobCount != value)
                {
                    _jobCount = value;
                    OnPropertyChanged("JobCount");
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one raises PropertyChanged on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        public Visibility TroubleshootingButtonVisibility
        {
            get 
            {
                return this._troubleshootingButtonVisibility;
            }

            protected set
            {
                this._troubleshootingButtonVisibility = value;
                this.OnPropertyChanged("TroubleshootingButtonVisibility");
            }
        }

        public string PrinterStatus
        {
            get { return _printerStatus; }
            protected set
            {
                if (_printerStatus != value)
                {
                    _printerStatus = value;
                    OnPropertyChanged("PrinterStatus");
                }
            }
        }

        /// <summary>
        /// Compared by reference. UpdatePrinterStatus always creates a new BitmapImage, so every
        /// status refresh raises the notification.
        /// </summary>
        public BitmapImage PrinterStatusImage
        {
            get { return _printerStatusImage; }
            protected set
            {
                if (!ReferenceEquals(_printerStatusImage, value))
                {
                    _printerStatusImage = value;
                    OnPropertyChanged("PrinterStatusImage");
                }
            }
        }

        #endregion

        #region ITile Interface Implementation

        /// <summary>
        /// Order matters here. The gauges must exist before UpdateStatus, because UpdateToner
        /// writes into them. The template is added to _panel last, so _panel must already be set by
        /// BuildPresentation.
        /// </summary>
        public virtual void BuildUI()
        {
            _statusControl = new VDStatusTemplate();
            _statusControl.DataContext = this;

            // Created before the bidi check, so they exist even when no data is available and the
            // strip starts collapsed.
            Black = new Toner();
            Cyan = new Toner();
            Magenta = new Toner();
            Yellow = new Toner();

            // Without bidi data, the whole strip stays hidden. BidiDataChanged makes it visible
            // again when data arrives.
            if (!_viewModelServices.GetBidiUtility().IsBidiDataAvailable())
            {
                _statusControl.Visibility = Visibility.Collapsed;
                if (_showMessages)
                {
                    DisplayStateToUser();
                }
            }
            else
            {
                UpdateStatus();
            }

            // In basic printing mode no events are subscribed, so the strip keeps whatever BuildUI
            // showed and is never refreshed.
            if ((_viewModelServices.GetBidiUtility() != null) && !_viewModelServices.GetBidiUtility().IsBasicPrintingMode())
            {
                _viewModelServices.GetBidiUtility().DeviceStatusDataChanged += BidiDataChanged;
                _viewModelServices.GetBidiUtility().JobQueueDataChanged += JobQueueDataChanged;
            }

            DockPanel.SetDock(_statusControl, Dock.Bottom);
            _statusControl.VerticalAlignment = VerticalAlignment.Bottom;
            
            // for high contrast we want the white up arrow specifically if the background fo the bracket is white.
            // The rest of the mimic strip  handles its own pixel color at the pixel level in the images.
            if (SystemParameters.HighContrast)
            {
                // High contrast with a window colour that is not exactly 255,255,255 selects the
                // _FFFFFF arrow image. A pure white window, or normal mode, selects the _000000
                // one.
                if (SystemColors.WindowColor.R != 255 || SystemColors.WindowColor.G != 255 || SystemColors.WindowColor.B != 255)
                {
                    UpArrowSource = (String)_viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Element_UpArrow_FFFFFF.png", "UI_UpArrow");
                }
                else
                {
                    UpArrowSource = (String)_viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Element_UpArrow_000000.png", "UI_UpArrow");
                }
            }
            else
            {
                UpArrowSource = (String)_viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Element_UpArrow_000000.png", "UI_UpArrow");
            }
            
            // Clicking the top grid and the details button both lead to ProcessShowDetailsRequest.
            _statusControl.TopGrid.MouseLeftButtonDown += ControlClick;
            _statusControl.DetailsButton.Click += ShowDetailsClick;
            _statusControl.TroubleshootingButton.Click += TroubleshootingButton_Click;
            _panel.Children.Add(_statusControl);
        }

        /// <summary>
        /// Runs when device status changes. It refreshes everything and swaps the waiting message
        /// for the strip. Any running timer is stopped, so the no-status text can no longer replace
        /// the message afterwards.
        /// </summary>
        void BidiDataChanged(object sender, EventArgs e)
        {
            UpdateStatus();
            if (_statusControl != null)
                _statusControl.Visibility = Visibility.Visible;
            if (_messageControl != null)
                _messageControl.Visibility = Visibility.Collapsed;
            if (_timer != null)
            {
                _timer.Stop();
                _timer = null;
            }
        }

        /// <summary>
        /// Adds a retrieving-status text below the collapsed strip and starts a one-shot countdown.
        /// The message stays in the panel and is only collapsed later, never removed.
        /// </summary>
        void DisplayStateToUser()
        {
            _messageControl = new TextBlock();
            _messageControl.Text = TextResources.TextResources.IDS_RETRIEVING_STATUS;
            _messageControl.HorizontalAlignment = HorizontalAlignment.Center;
            _messageControl.Margin = new Thickness(5);
            _messageControl.Style = (Style)Application.Current.Resources["BoldFontStyle"];

            DockPanel.SetDock(_messageControl, Dock.Bottom);
            _panel.Children.Add(_messageControl);

            _timer = new DispatcherTimer();
            // After 10 seconds without a BidiDataChanged call, the tick handler fires.
            _timer.Interval = new TimeSpan(0, 0, 10); /// 10s
            _timer.Tick += _timer_Tick;
            _timer.Start();
        }

        /// <summary>
        /// Fires at most once. It stops the timer itself, and it rewrites the message text rather
        /// than hiding it.
        /// </summary>
        void _timer_Tick(object sender, EventArgs e)
        {
            _messageControl.Text = TextResources.TextResources.IDS_NO_STATUS_AVAILABLE;
            _timer.Stop();
            _timer = null;
        }

        /// <summary>
        /// A job-queue change refreshes only the count and the overall status. Toner and trays wait
        /// for the next device-status event.
        /// </summary>
        void JobQueueDataChanged(object sender, EventArgs e)
        {
            UpdateJobCount();
            UpdatePrinterStatus();
        }

        #endregion

        #region Update UI

        /// <summary>
        /// Order matters. UpdateToner sets m_VisibleTonerCount before UpdateTrays reads it to size
        /// the tray row.
        /// </summary>
        void UpdateStatus()
        {
            UpdatePrinterStatus();

            // Null toner data collapses the whole toner panel. The next non-null update shows it
            // again.
            TonerData toner = _viewModelServices.GetBidiUtility().GetTonerData();
            if (toner != null)
            {
                UpdateToner(toner);
                if (_statusControl.TonerPanel.Visibility == Visibility.Collapsed)
                    _statusControl.TonerPanel.Visibility = Visibility.Visible;
            }
            else
            {
                _statusControl.TonerPanel.Visibility = Visibility.Collapsed;
            }


            // A null tray list leaves the tray panel untouched, so icons from the previous refresh
            // remain.
            List<LoadedStockData> trays = _viewModelServices.GetBidiUtility().GetLoadedStocks();
            if (trays != null)
                UpdateTrays(trays);
        }

        /// <summary>
        /// Example: a queue of 3 jobs gives JobCount "3". An empty or null queue gives null.
        /// </summary>
        void UpdateJobCount()
        {
            List<JobData> jobQueue = _viewModelServices.GetBidiUtility().GetJobQueue();
            if (jobQueue != null)
            {
                if (jobQueue.Count > 0)
                    JobCount = jobQueue.Count.ToString();
                else
                    JobCount = null;
            }
            else
            {
                JobCount = null;
            }
        }

        /// <summary>
        /// Sets the status icon and summary text, then decides the troubleshooting button. It is
        /// called from UpdateStatus and on every job-queue change.
        /// </summary>
        void UpdatePrinterStatus()
        {
            PrinterStatusData psd = _viewModelServices.GetBidiUtility().GetPrinterStatus(BidiUtility.StatusContext.Default);
            bool belmerenCapable = _viewModelServices.GetProductDataUtility().GetBelmerenCapabilityFromProductData();

            // Set printer status
            string path = GetStatusImageString(psd.eOverallStatus);
            // The file name from GetStatusImageString is resolved by ImageData.GetImagePath and
            // then loaded as a relative Uri.
            string imagePath = ImageData.GetImagePath(path);

            PrinterStatusImage = new BitmapImage(new Uri(imagePath, UriKind.Relative));
            PrinterStatus = psd.SummaryStatus;

            // Set troubleshooting visibility
            string controllerFamily = _viewModelServices.GetProductDataUtility().TryGetControllerFamily();
            // A null or empty controller family leaves this false, so it cannot hide the button.
            bool toshibaLowEndController = false;
            if(!string.IsNullOrEmpty(controllerFamily))
            {
                if (controllerFamily.Contains("LOWEND"))
                    toshibaLowEndController = true;
            }
            // The button shows only on FAULT, on an BELMEREN-capable product, and when the controller
            // family does not contain "LOWEND" (case-sensitive). Every other case collapses it.
            this.TroubleshootingButtonVisibility = (psd.eOverallStatus == PrinterStatusData.AlertStatus.FAULT && belmerenCapable && !toshibaLowEndController) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Black is always updated. Each colour reported as null has its level control collapsed
        /// and lowers the visible count from 4. Example: only black present gives a count of 1,
        /// which leaves 9 tray rows.
        /// </summary>
        void UpdateToner(TonerData tonerData)
        {
            if (_statusControl != null)
            {
                m_VisibleTonerCount = 4;
                UpdateTonerForColor(Black, tonerData.Black, TextResources.TextResources.IDS_BLACK, "Black");
                if (tonerData.Cyan != null)
                    UpdateTonerForColor(Cyan, tonerData.Cyan.Value, TextResources.TextResources.IDS_CYAN, "Cyan");
                else
                {
                    _statusControl.CyanLevel.Visibility = Visibility.Collapsed;
                    m_VisibleTonerCount--;
                }
                if (tonerData.Magenta != null)
                    UpdateTonerForColor(Magenta, tonerData.Magenta.Value, TextResources.TextResources.IDS_MAGENTA, "Magenta");
                else
                {
                    _statusControl.MagentaLevel.Visibility = Visibility.Collapsed;
                    m_VisibleTonerCount--;
                }
                if (tonerData.Yellow != null)
                    UpdateTonerForColor(Yellow, tonerData.Yellow.Value, TextResources.TextResources.IDS_YELLOW, "Yellow");
                else
                {
                    _statusControl.YellowLevel.Visibility = Visibility.Collapsed;
                    m_VisibleTonerCount--;
                }
            }
        }

        /// <summary>
        /// Builds the tooltip in two passes. The first covers 0..100; the second overrides the
        /// special values. The image level may then be replaced. Example: 60 gives "Cyan: 60%" in
        /// the current culture's percent symbol, and the image token 50-74.
        /// </summary>
        void UpdateTonerForColor(Toner tonerObject, int tonerAmount, string colorString, string imageStringAbbreviation)
        {
            #region Tooltip Text

            String tooltipText = "";

            // 1..24 uses the low-level format string. Any value outside 0..100 falls to the last
            // branch here and is then overwritten below.
            if (tonerAmount == 0)
            {
                tooltipText = colorString + ": " + TextResources.TextResources.IDS_ZERO_PERCENT_EMPTY;
            }
            else if ((tonerAmount > 0) && (tonerAmount < 25))
            {
                tooltipText = colorString + ": " + String.Format(TextResources.TextResources.IDS_LOW_PERCENT_FORMAT, tonerAmount);
            }
            else if (tonerAmount == 100)
            {
                tooltipText = colorString + ": " + TextResources.TextResources.IDS_ONE_HUNDRED_PRECENT_FULL;
            }
            else
            {
                tooltipText = colorString + ": " + tonerAmount.ToString() + NumberFormatInfo.CurrentInfo.PercentSymbol;
            }

            // The image uses this copy, so special values can map to a full or empty gauge while
            // the tooltip shows OK or error text.
            int localTonerAmount = tonerAmount;

            // -3 shows OK text with a full (100) image. 101 shows error text with an empty (0)
            // image. Any other value outside 0..100 shows unknown text, keeps the raw amount and
            // gets the Info image token.
            if (tonerAmount == -3)
            {
                tooltipText = colorString + ": " + TextResources.TextResources.IDS_OK;
                localTonerAmount = 100;
            }
            else if (tonerAmount == 101)
            {
                tooltipText = colorString + ": " + TextResources.TextResources.IDS_ERROR;
                localTonerAmount = 0;
            }
            else if ((tonerAmount < 0) || (tonerAmount > 100))
            {
                tooltipText = colorString + ": " + TextResources.TextResources.IDS_UNKNOWN;
            }

            #endregion

            #region Toner Image

            // Tooltip text goes into Toner.Level and the image into Toner.Image in one Update
            // call.
            string tonerURI = GetTonerImageString(imageStringAbbreviation, localTonerAmount);
            string imagePath = ImageData.GetImagePath(tonerURI);
            tonerObject.Update(new BitmapImage(new Uri(imagePath, UriKind.Relative)), tooltipText);

            #endregion
        }

        /// <summary>
        /// Rebuilds the tray row from scratch on every call. It uses the rows left over from the
        /// toner gauges and ends with "..." when trays do not fit.
        /// </summary>
        void UpdateTrays(List<LoadedStockData> trayData)
        {
            if (_statusControl != null)
            {
                // Clearing first keeps icons from the previous refresh from piling up.
                if (_statusControl.TrayPanel.Children != null)
                    _statusControl.TrayPanel.Children.Clear();

                string trayURI;
                string imagePath;

                // Determine how many trays should be show given the number of rows in the mimic strip
                int maxTrays = 10 - m_VisibleTonerCount;

                if (trayData != null)
                {
                    bool overFlow = false;
                    int count = 0;

                    //If number of trays exceeds available rows, limit number of trays displayed, overflow will show "..." after up to maxtrays will be displayed
                    if (maxTrays < trayData.Count)
                    {
                        // One row is kept for the ellipsis. Example: 6 rows and 8 trays show
                        // entries 0..4 followed by "...".
                        count = maxTrays - 1;
                        overFlow = true;
                    }
                    else
                        count = trayData.Count;

                    // Display Tray data
                    for (int i = 0; i < count; i++)
                    {
                        // Trays with a null entry or a zero Size, Color or Type are skipped.
                        // Skipped entries still use one of the counted indexes, so fewer icons
                        // than rows may appear, and later trays do not move up.
                        if (trayData[i] != null && (int)trayData[i].Size != 0) //Do not show trays that are unavailable or unsupported
                            if (trayData[i].Color != 0 &&
                                (int)trayData[i].Type != 0)
                            {
                                trayURI = GetTrayImageString(trayData[i]);

                                Image img = new Image();
                                imagePath = ImageData.GetImagePath(trayURI);
                                img.Visibility = Visibility.Visible;
                                img.Source = new BitmapImage(new Uri(imagePath, UriKind.Relative));
                                img.Height = 16;
                                img.Width = 16;
                                img.Margin = new Thickness(1, 0, 1, 0);
                                // Nearest-neighbour scaling keeps the 16x16 icons from being
                                // blurred if they are scaled.
                                RenderOptions.SetBitmapScalingMode(img, BitmapScalingMode.NearestNeighbor);

                                #region Tooltip

                                // The tooltip is a two-row grid. Row 0 is the tray name with its
                                // level, and row 1 stacks size, optional colour and type.
                                ToolTip mimicIconTooltip = new ToolTip();

                                Grid grid = new Grid();

                                RowDefinition row1 = new RowDefinition();
                                RowDefinition row2 = new RowDefinition();
                                row1.Height = GridLength.Auto;
                                row2.Height = GridLength.Auto;
                                grid.RowDefinitions.Add(row1);
                                grid.RowDefinitions.Add(row2);

                                TextBlock largeTextTooltip = new TextBlock();
                                TextBlock trayLevelTextInTooltip = new TextBlock();
                                TextBlock paperSizeTextInTooltip = new TextBlock();
                                TextBlock paperTypeTextInTooltip = new TextBlock();
                                TextBlock paperColorTextInTooltip = new TextBlock();

                                // First pass over the level text: 0 is empty, 100 is full, and
                                // anything else shows as a number with the culture's percent
                                // symbol.
                                trayLevelTextInTooltip.Style = (Style)Application.Current.Resources["ToolTipStyle"];

                                // Text displayed on Tooltip header (Nickname or custom trayname)
                                if (trayData[i].TrayLevel == 0)
                                    trayLevelTextInTooltip.Text = trayData[i].TrayNameDisplayString + ": " + TextResources.TextResources.IDS_ZERO_PERCENT_EMPTY;
                                else if (trayData[i].TrayLevel == 100)
                                    trayLevelTextInTooltip.Text = trayData[i].TrayNameDisplayString + ": " + TextResources.TextResources.IDS_ONE_HUNDRED_PRECENT_FULL;
                                else
                                    trayLevelTextInTooltip.Text = trayData[i].TrayNameDisplayString + ": " + trayData[i].TrayLevel.ToString() + NumberFormatInfo.CurrentInfo.PercentSymbol;

                                // Second pass over the special levels. -3 and -1 show OK. 101
                                // shows error. 103 shows a literal 100%. 102 shows paper low. Any
                                // other value outside 0..100 shows unknown.
                                if (trayData[i].TrayLevel == -3 || trayData[i].TrayLevel == -1)
                                    trayLevelTextInTooltip.Text = trayData[i].TrayNameDisplayString + ": " + TextResources.TextResources.IDS_OK;
                                else if (trayData[i].TrayLevel == 101)
                                    trayLevelTextInTooltip.Text = trayData[i].TrayNameDisplayString + ": " + TextResources.TextResources.IDS_ERROR;
                                else if (trayData[i].TrayLevel == 103)
                                    trayLevelTextInTooltip.Text = trayData[i].TrayNameDisplayString + ": 100" + NumberFormatInfo.CurrentInfo.PercentSymbol;
                                else if (trayData[i].TrayLevel == 102)
                                    trayLevelTextInTooltip.Text = trayData[i].TrayNameDisplayString + ": " + TextResources.TextResources.IDS_TRAY_STATUS_PAPER_LOW;
                                else if (trayData[i].TrayLevel < 0 || trayData[i].TrayLevel > 100)
                                    if (trayData[i].TrayLevel != -3 && trayData[i].TrayLevel != 101 && trayData[i].TrayLevel != 102 && trayData[i].TrayLevel != 103)
                                        trayLevelTextInTooltip.Text = trayData[i].TrayNameDisplayString + ": " + TextResources.TextResources.IDS_UNKNOWN;

                                // Holds the paper detail lines, indented 5 units under the tray
                                // level line.
                                StackPanel sp = new StackPanel();
                                sp.Margin = new Thickness(5, 0, 0, 0);

                                paperSizeTextInTooltip.Text = trayData[i].SizeDisplayString;
                                paperSizeTextInTooltip.Style = (Style)Application.Current.Resources["ToolTipStyle"];
                                paperColorTextInTooltip.Text = trayData[i].ColorDisplayString;
                                paperColorTextInTooltip.Style = (Style)Application.Current.Resources["ToolTipStyle"];
                                paperTypeTextInTooltip.Text = trayData[i].TypeDisplayString;
                                paperTypeTextInTooltip.Style = (Style)Application.Current.Resources["ToolTipStyle"];

                                // The accessible name joins all four texts with newlines,
                                // including the colour text even when it is empty.
                                AutomationProperties.SetName(mimicIconTooltip, (trayLevelTextInTooltip.Text + "\n" +
                                                            paperSizeTextInTooltip.Text + "\n" +
                                                            paperColorTextInTooltip.Text + "\n" +
                                                            paperTypeTextInTooltip.Text));

                                sp.Children.Add(paperSizeTextInTooltip);
                                // The colour line is only shown when it has text. Size and type
                                // lines are always added.
                                if (paperColorTextInTooltip.Text != null && paperColorTextInTooltip.Text != "")
                                    sp.Children.Add(paperColorTextInTooltip);
                                sp.Children.Add(paperTypeTextInTooltip);

                                grid.Children.Add(trayLevelTextInTooltip);
                                grid.Children.Add(sp);

                                Grid.SetRow(trayLevelTextInTooltip, 0);
                                Grid.SetRow(sp, 1);

                                mimicIconTooltip.Content = grid;
                                img.ToolTip = mimicIconTooltip;

                                #endregion

                                _statusControl.TrayPanel.Children.Add(img);
                            }
                    }

                    // The ellipsis is appended only when trays were cut off, after the icons that
                    // did fit.
                    if (overFlow)
                        _statusControl.TrayPanel.Children.Add(new TextBlock() { Text = "...", Margin = new Thickness(4, 0, 0, 0) });

                }
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Maps the overall alert status to a 16-pixel device icon file name. PERMISSIONS_REQUIRED
        /// reuses the warning icon, and any unlisted value gets the unknown icon.
        /// </summary>
        string GetStatusImageString(PrinterStatusData.AlertStatus overallStatus)
        {
            string path = "";

            switch (overallStatus)
            {
                case PrinterStatusData.AlertStatus.OK:
                    path = "DeviceStatus_16_Device_OK.png";
                    break;
                case PrinterStatusData.AlertStatus.WARNING:
                    path = "DeviceStatus_16_Device_Warning.png";
                    break;
                case PrinterStatusData.AlertStatus.FAULT:
                    path = "DeviceStatus_16_Device_Fault.png";
                    break;
                case PrinterStatusData.AlertStatus.UNKNOWN:
                    path = "DeviceStatus_16_Device_Unknown.png";
                    break;
                case PrinterStatusData.AlertStatus.PERMISSIONS_REQUIRED:
                    path = "DeviceStatus_16_Device_Warning.png";
                    break;
                case PrinterStatusData.AlertStatus.ACTIVE:
                    path = "DeviceStatus_16_Device_Active.png";
                    break;
                default:
                    path = "DeviceStatus_16_Device_Unknown.png";
                    break;
            };

            return path;
        }

        /// <summary>
        /// Builds a gauge file name from colour and level. Example: ("Black", 10) gives
        /// DeviceStatus_16_Color_Black_1-24.png. Values outside 0..100 keep the Info token.
        /// </summary>
        string GetTonerImageString(string color, int level)
        {
            string imageToken = "Info";

            if (level == 0)
            {
                imageToken = "0";
            }
            else if ((level > 0) && (level < 25))
            {
                imageToken = "1-24";
            }
            else if (level >= 25 && level < 50)
            {
                imageToken = "25-45";
            }
            else if (level >= 50 && level < 75)
            {
                imageToken = "50-74";
            }
            else if (level >= 75 && level < 100)
            {
                imageToken = "75-99";
            }
            else if (level == 100)
            {
                imageToken = "100";
            }

            return "DeviceStatus_16_Color_" + color + "_" + imageToken + ".png";
        }

        /// <summary>
        /// Builds a tray icon file name from a level token and a tray-name token. Example: TRAY_2
        /// at 60 gives DeviceStatus_16_Tray2_50-74.png.
        /// </summary>
        string GetTrayImageString(LoadedStockData tray)
        {
            int trayLevel = tray.TrayLevel;
            // A tray whose PaperPath is the ADF source is handled as the BYPASS_7151 tray. Every
            // other tray uses its own TrayName.
            ValueEnum trayName = tray.PaperPath == (ValueEnum)((int)Device_StockSource.ADF_9854) ? (ValueEnum)((int)Device_StockSource.BYPASS_7151) : tray.TrayName;
            string traylevelToken = "Info";
            string trayNameToken = "";

            // -5 and 102 share the 1-24 token, and -1 maps to 100. Any other value outside 0..100
            // stays Info, the same as 101.
            if (trayLevel == -5 || trayLevel == 102)
                traylevelToken = "1-24";
            else if (trayLevel == -1)
                traylevelToken = "100";
            else if (trayLevel == 0)
                traylevelToken = "0";
            else if ((trayLevel > 0) && (trayLevel < 25))
                traylevelToken = "1-24";
            else if (trayLevel >= 25 && trayLevel < 50)
                traylevelToken = "25-49";
            else if (trayLevel >= 50 && trayLevel < 75)
                traylevelToken = "50-74";
            else if (trayLevel >= 75 && trayLevel < 100)
                traylevelToken = "75-99";
            else if (trayLevel == 100)
                traylevelToken = "100";
            else if (trayLevel == 101) // Paper tray OK\Unknown
                traylevelToken = "Info";

            // Numbered sources map to their digit. TRAY_9 and any unlisted source map to N. The
            // ALT, BYPASS_n, PRIORITY, ENVELOPE and TRAY_8_n families reuse the digits 1 to 8, so
            // their icons match the plain trays.
            switch (trayName)
            {
                case (ValueEnum)((int)Device_StockSource.TRAY_1_7153):
                    trayNameToken = "1";
                    break;
                case (ValueEnum)((int)Device_StockSource.TRAY_2_7154):
                    trayNameToken = "2";
                    break;
                case (ValueEnum)((int)Device_StockSource.TRAY_3_7155):
                    trayNameToken = "3";
                    break;
                case (ValueEnum)((int)Device_StockSource.TRAY_4_7156):
                    trayNameToken = "4";
                    break;
                case (ValueEnum)((int)Device_StockSource.TRAY_5_7157):
                    trayNameToken = "5";
                    break;
                case (ValueEnum)((int)Device_StockSource.TRAY_6_7158):
                    trayNameToken = "6";
                    break;
                case (ValueEnum)((int)Device_StockSource.TRAY_7_7159):
                    trayNameToken = "7";
                    break;
                case (ValueEnum)((int)Device_StockSource.TRAY_8_7160):
                    trayNameToken = "8";
                    break;
                case (ValueEnum)((int)Device_StockSource.TRAY_9_7161):
                    trayNameToken = "N";
                    break;
                case (ValueEnum)((int)Device_StockSource.ALT_1_9480):
                    trayNameToken = "1";
                    break;
                case (ValueEnum)((int)Device_StockSource.ALT_2_9481):
                    trayNameToken = "2";
                    break;
                case (ValueEnum)((int)Device_StockSource.ALT_3_9482):
                    trayNameToken = "3";
                    break;
                case (ValueEnum)((int)Device_StockSource.ALT_4_9483):
                    trayNameToken = "4";
                    break;
                case (ValueEnum)((int)Device_StockSource.ALT_5_9484):
                    trayNameToken = "5";
                    break;
                case (ValueEnum)((int)Device_StockSource.ALT_6_9485):
                    trayNameToken = "6";
                    break;
                case (ValueEnum)((int)Device_StockSource.ALT_7_9486):
                    trayNameToken = "7";
                    break;
                case (ValueEnum)((int)Device_StockSource.ALT_8_9487):
                    trayNameToken = "8";
                    break;
                case (ValueEnum)((int)Device_StockSource.BYPASS_1_9450):
                    trayNameToken = "1";
                    break;
                case (ValueEnum)((int)Device_StockSource.BYPASS_2_9451):
                    trayNameToken = "2";
                    break;
                case (ValueEnum)((int)Device_StockSource.BYPASS_3_9452):
                    trayNameToken = "3";
                    break;
                case (ValueEnum)((int)Device_StockSource.BYPASS_4_9453):
                    trayNameToken = "4";
                    break;
                case (ValueEnum)((int)Device_StockSource.PRIORITY_1_9454):
                    trayNameToken = "1";
                    break;
                case (ValueEnum)((int)Device_StockSource.PRIORITY_2_9455):
                    trayNameToken = "2";
                    break;
                case (ValueEnum)((int)Device_StockSource.PRIORITY_3_9456):
                    trayNameToken = "3";
                    break;
                case (ValueEnum)((int)Device_StockSource.PRIORITY_4_9457):
                    trayNameToken = "4";
                    break;
                case (ValueEnum)((int)Device_StockSource.ENVELOPE_1_9458):
                    trayNameToken = "1";
                    break;
                case (ValueEnum)((int)Device_StockSource.ENVELOPE_2_9459):
                    trayNameToken = "2";
                    break;
                case (ValueEnum)((int)Device_StockSource.ENVELOPE_3_9460):
                    trayNameToken = "3";
                    break;
                case (ValueEnum)((int)Device_StockSource.ENVELOPE_4_9461):
                    trayNameToken = "4";
                    break;
                case (ValueEnum)((int)Device_StockSource.TRAY_8_1_9462):
                    trayNameToken = "1";
                    break;
                case (ValueEnum)((int)Device_StockSource.TRAY_8_2_9463):
                    trayNameToken = "2";
                    break;
                case (ValueEnum)((int)Device_StockSource.TRAY_8_3_9464):
                    trayNameToken = "3";
                    break;
                case (ValueEnum)((int)Device_StockSource.TRAY_8_4_9465):
                    trayNameToken = "4";
                    break;
                // Bypass sources use their own two-state icon. Tokens 0 and Info become Empty, and
                // every other level becomes Loaded. Example: level 102 gives
                // DeviceStatus_16_TrayBPT_Loaded.png.
                case (ValueEnum)((int)Device_StockSource.BYPASS_7151):
                case (ValueEnum)((int)Device_StockSource.BYPASS_8260):
                case (ValueEnum)((int)Device_StockSource.BYPASS_9163):
                    trayNameToken = "BPT";
                    if (traylevelToken == "0" || traylevelToken == "Info")
                        traylevelToken = "Empty";
                    else
                        traylevelToken = "Loaded";
                    break;
                default:
                    trayNameToken = "N";
                    break;
            };

            // The level token always follows the name token, separated by an underscore.
            return "DeviceStatus_16_Tray" + trayNameToken + "_" + traylevelToken + ".png";
        }

        #endregion

        #region Listeners

        void ShowDetailsClick(object sender, RoutedEventArgs e)
        {
            ProcessShowDetailsRequest();
        }

        void TroubleshootingButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the troubleshooting link through the bidi utility. The button is only visible
            // after UpdatePrinterStatus finds a qualifying fault.
            _viewModelServices.GetBidiUtility().LaunchSmartESolutionsWebLink();
        }

        void ControlClick(object sender, MouseButtonEventArgs e)
        {
            ProcessShowDetailsRequest();
        }

        /// <summary>
        /// Switches the view by setting three state ids: the device status and product mimic are
        /// hidden, and the extended status becomes unrestricted.
        /// </summary>
        void ProcessShowDetailsRequest()
        {
            // Make Device Status molecule hidden
            _viewModelServices.GetStateManager().SetStateForId("ui-device-status", StateEnum.HIDDEN);
            // Make Products molecule hidden
            _viewModelServices.GetStateManager().SetStateForId("ui-product-mimic", StateEnum.HIDDEN);
            // Make Extended Status molecule visible
            _viewModelServices.GetStateManager().SetStateForId("ui-extended-status", StateEnum.UNRESTRICTED);
        }

        #endregion
        
        #region TileBase Overrides

        /// <summary>
        /// Should not override, use BuildUI
        /// </summary>
        public override void BuildPresentation(Panel panel)
        {
            // _panel must be assigned before BuildUI, because BuildUI and DisplayStateToUser add
            // their controls to it.
            _panel = panel;
            BuildUI();
        }

        /// <summary>
        /// Assumes BuildUI has already created _statusControl. It toggles only the strip, not the
        /// waiting message.
        /// </summary>
        protected override void ProcessIsHiddenChanged()
        {
            if (IsHidden)
                _statusControl.Visibility = Visibility.Collapsed;
            else
                _statusControl.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Enable changes have no effect on this tile.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {
        }

        #endregion
    }

    // Simple class to hold image and level
    // for the buddy binding
    public class Toner : System.ComponentModel.INotifyPropertyChanged
    {
        #region Events

        /// <summary>
        /// Raised by OnPropertyChanged for Image and Level. These are the bindings that the toner
        /// gauges in the template follow.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public Toner()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the same image is set.
        /// </summary>
        public BitmapImage Image
        {
            get
            {
                return _image;
            }
            protected set
            {
                _image = value;
                OnPropertyChanged("Image");
            }
        }

        /// <summary>
        /// Holds the tooltip text built by UpdateTonerForColor, not a numeric level. The setter
        /// raises PropertyChanged even when the text is unchanged.
        /// </summary>
        public string Level
        {
            get
            {
                return _level;
            }
            protected set
            {
                if (_level != value)
                    _level = value;
                OnPropertyChanged("Level");
            }
        }

        #endregion

        #region Fields

        BitmapImage _image;
        string _level;

        #endregion

        #region Methods

        /// <summary>
        /// Sets the image first and then the text, which raises two notifications per gauge
        /// refresh.
        /// </summary>
        public void Update(BitmapImage image, string level)
        {
            this.Image = image;
            this.Level = level;
        }

        #endregion

        #region INotifyPropertyChanged Implementation
        /// <summary>
        /// Does nothing when no listener is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                System.ComponentModel.PropertyChangedEventArgs e = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e); 
            }
        }
        #endregion
    }
}
