/*
 * Builds and maintains a printer status panel listing printer alert items, one toner summary entry
 * and paper tray entries, with buttons that open the device web page, a troubleshooting link and a
 * job notification dialog. BuildPresentation stores the host panel and calls BuildUI. BuildUI
 * creates the template control, makes this object its DataContext, subscribes to the bidi data
 * events and button clicks, and adds the control to the panel with IsHidden already set. A device
 * status change rebuilds the whole ExtendedStatusList through UpdateStatus, while a job queue
 * change refreshes the job count and replaces only the PRINTER entries. Toner and tray levels
 * become image file names through fixed level buckets, and special level codes become OK, error,
 * low or unknown tooltips.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Diagnostics;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using static ObbeNo.DataModelIdsClr;
using static Obrefen.Printers.Extensions.Common.Data.FeaturelessMoleculeData;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Tile that serves as the DataContext of its own template, so its public properties are the
    /// binding sources for the panel. The list property and the three button texts raise change
    /// notification.
    /// </summary>
    internal class ExtendedStatusTile : StatusTile
    {
        /// <summary>
        /// Starts as an empty list rather than null, so UpdatePrinterStatus can iterate it even
        /// when BuildUI found no bidi data and never called UpdateStatus.
        /// </summary>
        private List<ExtendedStatus> _extendedStatusList = new List<ExtendedStatus>();
        private string _cwisButtonText;
        private string _eSolutionsButtonText;
        private string _jobNotificationButtonText;
        /// <summary>
        /// Created only in BuildUI. UpdatePrinterStatus and ProcessIsHiddenChanged dereference it,
        /// so they assume BuildUI has already run.
        /// </summary>
        private VDExtendedStatusTemplate _control;
        /// <summary>
        /// Set by the caller. The EXTENDED_DEVICE_STATUS value collapses the job notification
        /// button in BuildUI.
        /// </summary>
        private readonly PresentationType _presentationType;

        /// <summary>
        /// Marks the "ui-extended-status" state as HIDDEN in the state manager before any UI
        /// exists. CloseButton_Click sets the same id back to HIDDEN.
        /// </summary>
        public ExtendedStatusTile(IViewModelServices viewModelServices, PresentationType presentationType) : base(viewModelServices, false)
        {
            _viewModelServices.GetStateManager().SetStateForId("ui-extended-status", StateEnum.HIDDEN);
            _presentationType = presentationType;
        }

        /// <summary>
        /// The four Toner objects are created in BuildUI and only updated afterwards. A color
        /// absent from a later TonerData keeps its previous image and tooltip, because
        /// CreateTonerItem skips it.
        /// </summary>
        public override Toner Cyan { get; protected set; }
        public override Toner Black { get; protected set; }
        public override Toner Magenta { get; protected set; }
        public override Toner Yellow { get; protected set; }
        /// <summary>
        /// Callers always assign a freshly built list instead of changing the current one, so the
        /// setter's notification is what tells the bindings that the items changed.
        /// </summary>
        public List<ExtendedStatus> ExtendedStatusList
        {
            get { return _extendedStatusList; }
            private set
            {
                _extendedStatusList = value;
                OnPropertyChanged("ExtendedStatusList");
            }
        }
        /// <summary>
        /// Set once in BuildUI from the default browser lookup and never recomputed.
        /// </summary>
        public string CWISButtonText
        {
            get { return _cwisButtonText; }
            private set
            {
                _cwisButtonText = value;
                OnPropertyChanged("CWISButtonText");
            }
        }
        public string eSolutionsButtonText
        {
            get { return _eSolutionsButtonText; }
            private set
            {
                _eSolutionsButtonText = value;
                OnPropertyChanged("eSolutionsButtonText");
            }
        }
        public string JobNotificationButtonText
        {
            get { return _jobNotificationButtonText;}
            private set
            {
                _jobNotificationButtonText = value;
                OnPropertyChanged("JobNotificationButtonText");
            }
        }
        /// <summary>
        /// Unlike the text properties, these setters raise no PropertyChanged notification, so the
        /// view only sees values that are in place when the bindings read them. BuildUI assigns
        /// each of them once.
        /// </summary>
        public string CWISButtonSource { get; private set; }
        public string eSolutionsButtonSource { get; private set; }
        public string JobNotificationButtonSource { get; private set; }
        /// <summary>
        /// Read once in BuildUI. CWISButton_Click uses this stored value, so an address change
        /// after that does not reach the button.
        /// </summary>
        public string IPAddress { get; private set; }

        /// <summary>
        /// Expects one call, made through BuildPresentation once _panel is set. Each call creates a
        /// new control, adds another set of event subscriptions and adds the control to the panel.
        /// </summary>
        public override void BuildUI()
        {
            _control = new VDExtendedStatusTemplate();
            _control.DataContext = this;
            // The Toner objects must exist before UpdateStatus runs, because CreateTonerItem calls
            // Update on them and reads their Image and Level.
            Black = new Toner();
            Cyan = new Toner();
            Magenta = new Toner();
            Yellow = new Toner();

            // With no bidi data the control is collapsed and the list stays empty. The events are
            // still subscribed below, so later data fills the list. Visibility changes again only
            // through ProcessIsHiddenChanged.
            if (!_viewModelServices.GetBidiUtility().IsBidiDataAvailable())
            {
                _control.Visibility = Visibility.Collapsed;
            }
            else
            {
                UpdateStatus();
            }            
            _viewModelServices.GetBidiUtility().DeviceStatusDataChanged += BidiDataChanged;
            _viewModelServices.GetBidiUtility().JobQueueDataChanged += JobQueueDataChanged;

            _control.CWISButton.Click += CWISButton_Click;
            // The initial visibility depends on the product capability flag alone.
            // UpdatePrinterStatus narrows it later so the button shows only while the printer is
            // in FAULT and the controller family is not low end.
            _control.eSolutionsButton.Visibility = _viewModelServices.GetProductDataUtility().GetBelmerenCapabilityFromProductData()
                                                    ? Visibility.Visible
                                                    : Visibility.Collapsed;
            _control.eSolutionsButton.Click += eSolutionsButton_Click;
            _control.JobNotificationButton.Click += JobNotificationButton_Click;
            // Returns an empty string when the registry lookup fails or the executable is not one
            // of the recognised names.
            string browserName = GetSystemDefaultBrowser();
            if (browserName != null && browserName != "")
            {
                CWISButtonText = string.Format(TextResources.TextResources.IDS_LAUNCH_CWIS_DEFAULT_BROWSER, browserName);
                eSolutionsButtonText = string.Format(TextResources.TextResources.IDS_LAUNCH_ESOLUTIONS_DEFAULT_BROWSER,
                    browserName);
            }
            else
            {
                // Formatting with an empty argument can leave a " :" separator in front of the
                // missing name. Replace removes that separator and Trim strips the leftover
                // spaces, so the label reads without a browser name.
                CWISButtonText = string.Format(TextResources.TextResources.IDS_LAUNCH_CWIS_DEFAULT_BROWSER, "").Replace(" :", "").Trim();
                eSolutionsButtonText =
                    string.Format(TextResources.TextResources.IDS_LAUNCH_ESOLUTIONS_DEFAULT_BROWSER, "")
                        .Replace(" :", "")
                        .Trim();

            }
            JobNotificationButtonText = TextResources.TextResources.IDS_JOB_NOTIFICATION;

            // In high contrast mode the icon set follows the window background. Any background
            // that is not pure white (R, G and B not all 255) uses the _FFFFFF-named images; for
            // example, (0,0,0) selects them. A pure white background uses the same _00000-named
            // images as normal mode.
            if (SystemParameters.HighContrast)
            {
                Color hcBackgroundWindowColor = SystemColors.WindowColor;
                if (hcBackgroundWindowColor.R != 255 || hcBackgroundWindowColor.G != 255 || hcBackgroundWindowColor.B != 255)
                {
                    CWISButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_Web_FFFFFF.png", "UI_CWIS");
                    eSolutionsButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_TroubleShooting_FFFFFF.png", "UI_eSolutions");
                    JobNotificationButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_Notification_FFFFFF.png", "UI_JobNotification");
                }
                else
                {
                    CWISButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_Web_00000.png", "UI_CWIS");
                    eSolutionsButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_TroubleShooting_00000.png", "UI_eSolutions");
                    JobNotificationButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_Notification_00000.png", "UI_JobNotification");
                }
            }
            else
            {
                CWISButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_Web_00000.png", "UI_CWIS");
                eSolutionsButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_TroubleShooting_00000.png", "UI_eSolutions");
                JobNotificationButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_Notification_00000.png", "UI_JobNotification");
            }

            // Stored once here and later used to build the device web page URL.
            IPAddress = _viewModelServices.GetBidiUtility().GetIPAddress();

            // The button is collapsed for the EXTENDED_DEVICE_STATUS presentation or when the
            // printer does not support job notification. Otherwise it keeps the template's own
            // visibility.
            if (_presentationType == PresentationType.EXTENDED_DEVICE_STATUS || !_viewModelServices.GetBidiUtility().IsJobNotificationSupported())
            {
                _control.JobNotificationButton.Visibility = Visibility.Collapsed;
            }

            // Sets the DockPanel attached property, which takes effect when the host panel is a
            // DockPanel.
            DockPanel.SetDock(_control, Dock.Top);
            _control.VerticalAlignment = VerticalAlignment.Top;
            _control.CloseButton.Click += CloseButton_Click;

            // Set before the control is added so the tile starts hidden. ProcessIsHiddenChanged
            // turns IsHidden into the control's Visibility.
            IsHidden = true;
            _panel.Children.Add(_control);
        }

        /// <summary>
        /// Rebuilds the full list in this order: printer status items, then one TONER entry, then
        /// tray entries. Any section whose data comes back null is skipped. Work is done in a local
        /// list and assigned once, so bindings see a single change. Example: 2 printer items, toner
        /// data and 3 usable trays give 6 entries, and index 5 is marked IsLast.
        /// </summary>
        private void UpdateStatus()
        {
            List<ExtendedStatus> tempExtendedStatusList = new List<ExtendedStatus>();
            PrinterStatusData printerStatusData = _viewModelServices.GetBidiUtility().GetPrinterStatus(BidiUtility.StatusContext.Default);
            if (printerStatusData != null)
            {
                List<ExtendedStatus> eStatusList = new List<ExtendedStatus>();
                CreatePrinterStatusItems(printerStatusData, ref eStatusList);
                tempExtendedStatusList.AddRange(eStatusList);
            }
            
            TonerData tonerData = _viewModelServices.GetBidiUtility().GetTonerData();
            if( tonerData != null )
            {
                ExtendedStatus tonerExStatus = new ExtendedStatus(ExtendedStatusEnum.TONER);
                CreateTonerItem(tonerData, ref tonerExStatus);
                tempExtendedStatusList.Add(tonerExStatus);
            }

            List<LoadedStockData> trayData = _viewModelServices.GetBidiUtility().GetLoadedStocks();
            if (trayData != null)
            {
                List<ExtendedStatus> tempTrayList = new List<ExtendedStatus>();
                CreateTrayItems(trayData, ref tempTrayList);
                tempExtendedStatusList.AddRange(tempTrayList);
            }

            //Hides divider after last item
            if (tempExtendedStatusList.Count > 0)
            {
                // Every entry here is a new object, so no stale IsLast flag carries over from the
                // previous list.
                tempExtendedStatusList[tempExtendedStatusList.Count - 1].IsLast = true;
            }
            ExtendedStatusList = tempExtendedStatusList;
        }

        /// <summary>
        /// Refreshes the job count first, then the printer section of the list and the
        /// troubleshooting button visibility.
        /// </summary>
        private void JobQueueDataChanged(object sender, EventArgs e)
        {
            UpdateJobCount();
            UpdatePrinterStatus();
        }

        /// <summary>
        /// Replaces only the PRINTER entries. Toner and tray entries keep the same objects, and the
        /// new printer entries go to the front, matching the order UpdateStatus builds. When the
        /// status data is null the list is left as it was, but the button visibility below is still
        /// recomputed.
        /// </summary>
        private void UpdatePrinterStatus()
        {
            PrinterStatusData printerStatusData = _viewModelServices.GetBidiUtility().GetPrinterStatus(BidiUtility.StatusContext.Default);
            if (printerStatusData != null)
            {
                List<ExtendedStatus> eStatusList = new List<ExtendedStatus>();
                CreatePrinterStatusItems(printerStatusData, ref eStatusList);

                List<ExtendedStatus> tempList = new List<ExtendedStatus>();
                foreach (var item in ExtendedStatusList)
                {
                    if (item.Type != ExtendedStatusEnum.PRINTER)
                    {
                        tempList.Add(item);
                    }
                }

                tempList.InsertRange(0, eStatusList);
                ExtendedStatusList = tempList;
            }

            // A controller family containing the substring "LOWEND" counts as low end. A null or
            // empty family counts as not low end.
            string controllerFamily = _viewModelServices.GetProductDataUtility().TryGetControllerFamily();
            bool isLowEnd = false;
            if (!string.IsNullOrEmpty(controllerFamily))
            {
                isLowEnd = controllerFamily.Contains("LOWEND");
            }

            bool belmerenSupported = _viewModelServices.GetProductDataUtility().GetBelmerenCapabilityFromProductData();
            
            // The button is visible only when all four hold: status data exists, the overall
            // status is FAULT, the capability flag is set, and the family is not low end. Example:
            // overall WARNING collapses it even with the capability set. BidiDataChanged does not
            // call this, so only job queue changes update the visibility.
            _control.eSolutionsButton.Visibility = (printerStatusData != null && printerStatusData.eOverallStatus == PrinterStatusData.AlertStatus.FAULT && belmerenSupported && !isLowEnd) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Sets the inherited JobCount to the queue length as text, for example "3" for three jobs.
        /// A null or empty queue sets it to null rather than "0".
        /// </summary>
        private void UpdateJobCount()
        {
            List<JobData> jobData = _viewModelServices.GetBidiUtility().GetJobQueue();
            if (jobData != null)
            {
                if (jobData.Count > 0)
                {
                    JobCount = jobData.Count.ToString();
                }
                else
                {
                    JobCount = null;
                }
            }
            else
            {
                JobCount = null;
            }
        }

        /// <summary>
        /// A device status change rebuilds every section, the printer items included, through
        /// UpdateStatus.
        /// </summary>
        private void BidiDataChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        /// <summary>
        /// Each color follows the same rules. By default the tooltip reads "Name: N" plus the
        /// culture's percent symbol. -3 shows OK and draws the full image. 101 shows error and
        /// draws the empty image. Any other value outside 0..100 shows unknown and keeps that
        /// value, which GetTonerImageString maps to the Info image. Example: Black 42 gives "...:
        /// 42%" and bucket 25-49; Black -7 gives the unknown tooltip and "..._Info.png".
        /// </summary>
        private void CreateTonerItem(TonerData tonerData, ref ExtendedStatus tonerStatusItem)
        {
            string toolTipText = TextResources.TextResources.IDS_BLACK + ": " + tonerData.Black + NumberFormatInfo.CurrentInfo.PercentSymbol;
            int blackLevel = tonerData.Black;

            if (tonerData.Black == -3)
            {
                toolTipText = TextResources.TextResources.IDS_BLACK + ": " + TextResources.TextResources.IDS_OK;
                blackLevel = 100;
            }
            else if (tonerData.Black == 101)
            {
                toolTipText = TextResources.TextResources.IDS_BLACK + ": " + TextResources.TextResources.IDS_ERROR;
                blackLevel = 0;
            }
            else if (tonerData.Black < 0 || tonerData.Black > 100)
            {
                toolTipText = TextResources.TextResources.IDS_BLACK + ": " + TextResources.TextResources.IDS_UNKNOWN;
            }

            // GetTonerImageString builds only a file name. ImageData.GetImagePath turns it into
            // the relative path used for the relative Uri.
            string blackImagePath = GetTonerImageString("Black", blackLevel);
            string blackString = ImageData.GetImagePath(blackImagePath);
            Black.Update(new BitmapImage(new Uri(blackString, UriKind.Relative)), toolTipText);

            // Black is always processed, but the other three colors are nullable. A missing value
            // leaves that Toner exactly as the last update or BuildUI left it.
            if (tonerData.Cyan.HasValue)
            {
                toolTipText = TextResources.TextResources.IDS_CYAN + ": " + tonerData.Cyan + NumberFormatInfo.CurrentInfo.PercentSymbol;
                int cyanLevel = tonerData.Cyan.Value;
                // These comparisons are lifted nullable comparisons. HasValue was already checked,
                // so they behave like plain int tests.
                if (tonerData.Cyan == -3)
                {
                    toolTipText = TextResources.TextResources.IDS_CYAN + ": " + TextResources.TextResources.IDS_OK;
                    cyanLevel = 100;
                }
                else if (tonerData.Cyan == 101)
                {
                    toolTipText = TextResources.TextResources.IDS_CYAN + ": " + TextResources.TextResources.IDS_ERROR;
                    cyanLevel = 0;
                }
                else if (tonerData.Cyan < 0 || tonerData.Cyan > 100)
                {
                    toolTipText = TextResources.TextResources.IDS_CYAN + ": " + TextResources.TextResources.IDS_UNKNOWN;
                }

                string cyanImagePath = GetTonerImageString("Cyan", cyanLevel);
                string cyanString = ImageData.GetImagePath(cyanImagePath);
                Cyan.Update(new BitmapImage(new Uri(cyanString, UriKind.Relative)), toolTipText);
            }       
            
            if (tonerData.Magenta.HasValue)
            {
                toolTipText = TextResources.TextResources.IDS_MAGENTA + ": " + tonerData.Magenta + NumberFormatInfo.CurrentInfo.PercentSymbol;
                int magentaLevel = tonerData.Magenta.Value;
                if (tonerData.Magenta == -3)
                {
                    toolTipText = TextResources.TextResources.IDS_MAGENTA + ": " + TextResources.TextResources.IDS_OK;
                    magentaLevel = 100;
                }
                else if (tonerData.Magenta == 101)
                {
                    toolTipText = TextResources.TextResources.IDS_MAGENTA + ": " + TextResources.TextResources.IDS_ERROR;
                    magentaLevel = 0;
                }
                else if (tonerData.Magenta < 0 || tonerData.Magenta > 100)
                {
                    toolTipText = TextResources.TextResources.IDS_MAGENTA + ": " + TextResources.TextResources.IDS_UNKNOWN;
                }

                string magentaImagePath = GetTonerImageString("Magenta", magentaLevel);
                string magentaString = ImageData.GetImagePath(magentaImagePath);
                Magenta.Update(new BitmapImage(new Uri(magentaString, UriKind.Relative)), toolTipText);
            }

            if (tonerData.Yellow.HasValue)
            {
                toolTipText = TextResources.TextResources.IDS_YELLOW + ": " + tonerData.Yellow + NumberFormatInfo.CurrentInfo.PercentSymbol;
                int yellowLevel = tonerData.Yellow.Value;   
                if (tonerData.Yellow == -3)
                {
                    toolTipText = TextResources.TextResources.IDS_YELLOW + ": " + TextResources.TextResources.IDS_OK;
                    yellowLevel = 100;
                }
                else if (tonerData.Yellow == 101)
                {
                    toolTipText = TextResources.TextResources.IDS_YELLOW + ": " + TextResources.TextResources.IDS_ERROR;
                    yellowLevel = 0;
                }
                else if (tonerData.Yellow < 0 || tonerData.Yellow > 100)
                {
                    toolTipText = TextResources.TextResources.IDS_YELLOW + ": " + TextResources.TextResources.IDS_UNKNOWN;
                }

                string yellowImagePath = GetTonerImageString("Yellow", yellowLevel);
                string yellowString = ImageData.GetImagePath(yellowImagePath);
                Yellow.Update(new BitmapImage(new Uri(yellowString, UriKind.Relative)), toolTipText);
            }

            // Builds the TONER entry from the current state of all four Toner objects, including
            // any that this call did not update.
            tonerStatusItem.Update(Black.Image, Cyan.Image, Magenta.Image, Yellow.Image, Black.Level, Cyan.Level, Magenta.Level, Yellow.Level);
        }

        /// <summary>
        /// Skips null entries and any tray whose size, color or type is NONE. Tooltip rules: -3 or
        /// -1 show OK, 101 shows error, 102 shows paper low, 103 shows "100%", other values outside
        /// 0..100 show unknown, and 0..100 show the number with a percent sign. Example: level 103
        /// gives "Name: 100%".
        /// </summary>
        private void CreateTrayItems(List<LoadedStockData> trayData, ref List<ExtendedStatus> trayStatusItems)
        {
            if (trayData != null)
            {
                for (int i = 0; i < trayData.Count; i++)
                {
                    // Hide trays that cannot print
                    if (trayData[i] != null)
                    {
                        if ((trayData[i].Size != ValueEnum.NONE) && (trayData[i].Color != ValueEnum.NONE) && (trayData[i].Type != ValueEnum.NONE))
                        {
                            LoadedStockData tray = trayData[i];

                            string trayImagePath = GetTrayImageString(tray);
                            string trayStringUri = ImageData.GetImagePath(trayImagePath);
                            BitmapImage trayImage = new BitmapImage(new Uri(trayStringUri, UriKind.Relative));
                            // Attaches nearest-neighbor scaling mode to this bitmap, so enlarged
                            // pixels are duplicated rather than smoothed.
                            RenderOptions.SetBitmapScalingMode(trayImage, BitmapScalingMode.NearestNeighbor);

                            string toolTipText = tray.TrayNameDisplayString + ": " + tray.TrayLevel + NumberFormatInfo.CurrentInfo.PercentSymbol;

                            if (tray.TrayLevel == -3 || tray.TrayLevel == -1)
                            {
                                toolTipText = tray.TrayNameDisplayString + ": " + TextResources.TextResources.IDS_OK;
                            }
                            else if (tray.TrayLevel == 101)
                            {
                                toolTipText = tray.TrayNameDisplayString + ": " + TextResources.TextResources.IDS_ERROR;
                            }
                            else if (tray.TrayLevel == 102)
                            {
                                toolTipText = tray.TrayNameDisplayString + ": " + TextResources.TextResources.IDS_TRAY_STATUS_PAPER_LOW;
                            }
                            else if (tray.TrayLevel == 103)
                            {
                                toolTipText = tray.TrayNameDisplayString + ": 100" + NumberFormatInfo.CurrentInfo.PercentSymbol;
                            }
                            else if (tray.TrayLevel < 0 || tray.TrayLevel > 100)
                            {
                                if (tray.TrayLevel != -3 && tray.TrayLevel != 101 && tray.TrayLevel != 102 && tray.TrayLevel != 103) 
                                { 
                                    toolTipText = tray.TrayNameDisplayString + ": " + TextResources.TextResources.IDS_UNKNOWN;
                                }
                            }                           

                            string trayPaperSize = tray.SizeDisplayString;

                            // An empty color string becomes null, so ExtendedStatus receives null
                            // for both a missing and a blank color.
                            string trayPaperColor = null;
                            if (tray.ColorDisplayString != null && tray.ColorDisplayString != "")
                            {
                                trayPaperColor = tray.ColorDisplayString;
                            }

                            string trayPaperType = tray.TypeDisplayString;

                            // Tray entries use the five-argument Update, which carries image,
                            // tooltip, size, color and type.
                            ExtendedStatus trayExStatus = new ExtendedStatus(ExtendedStatusEnum.TRAY);
                            trayExStatus.Update(trayImage, toolTipText, trayPaperSize, trayPaperColor, trayPaperType);
                            trayStatusItems.Add(trayExStatus);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Buckets the level into 0, 1-24, 25-49, 50-74, 75-99 or 100. Any other value, negative or
        /// above 100, uses "Info". Example: ("Cyan", 60) returns
        /// "DeviceStatus_24_Color_Cyan_50-74.png".
        /// </summary>
        private string GetTonerImageString(string color, int level)
        {
            string levelString = "Info";
            if (level == 0)
            {
                levelString = "0";
            }
            else if (level > 0 && level < 25)
            {
                levelString = "1-24";
            }
            else if (level >= 25 && level < 50)
            {
                levelString = "25-49";
            }
            else if (level >= 50 && level < 75)
            {
                levelString = "50-74";
            }
            else if (level >= 75 && level < 100)
            {
                levelString = "75-99";
            }
            else if (level == 100)
            {
                levelString = "100";
            }

            return "DeviceStatus_24_Color_" + color + "_" + levelString + ".png";
        }

        /// <summary>
        /// A tray whose paper path is OUTPUT_BYPASS is treated as TRAY_BYPASS whatever its
        /// TrayName. The level buckets match the toner ones, plus special codes: -5 uses 1-24, -3
        /// and -1 use 100, and 101 uses 0. 102, 103 and other values outside 0..100 fall through to
        /// Info.
        /// </summary>
        private string GetTrayImageString(LoadedStockData tray)
        {
            ValueEnum trayName = tray.PaperPath == ValueEnum.OUTPUT_BYPASS ? ValueEnum.TRAY_BYPASS : tray.TrayName;
            int level = (int)tray.TrayLevel;
            string levelString = "Info";
            string trayString = "";

            if (level == -5)
            {
                levelString = "1-24";
            }
            else if (level == -3 || level == -1)
            {
                levelString = "100";
            }
            else if (level == 0)
            {
                levelString = "0";
            }
            else if (level > 0 && level < 25)
            {
                levelString = "1-24";
            }
            else if (level >= 25 && level < 50)
            {
                levelString = "25-49";
            }
            else if (level >= 50 && level < 75)
            {
                levelString = "50-74";
            }
            else if (level >= 75 && level < 100)
            {
                levelString = "75-99";
            }
            else if (level == 100)
            {
                levelString = "100";
            }
            else if (level == 101)
            {
                levelString = "0";
            }

            // External, side, inserter and OFT variants reuse the plain tray digit, so they share
            // the same images as trays 1 to 8. Any name not listed gets "N".
            switch (trayName)
            {
                case ValueEnum.TRAY1:
                    trayString = "1";
                    break;
                case ValueEnum.TRAY2:
                    trayString = "2";
                    break;
                case ValueEnum.TRAY3:
                    trayString = "3";
                    break;
                case ValueEnum.TRAY4:
                    trayString = "4";
                    break;
                case ValueEnum.TRAY5:
                    trayString = "5";
                    break;
                case ValueEnum.TRAY6:
                    trayString = "6";
                    break;
                case ValueEnum.TRAY7:
                    trayString = "7";
                    break;
                case ValueEnum.TRAY8:
                    trayString = "8";
                    break;
                case ValueEnum.TRAY9:
                    trayString = "9";
                    break;

                case ValueEnum.TRAY1_EXTERNAL:
                    trayString = "1";
                    break;
                case ValueEnum.TRAY2_EXTERNAL:
                    trayString = "2";
                    break;
                case ValueEnum.TRAY3_EXTERNAL:
                    trayString = "3";
                    break;
                case ValueEnum.TRAY4_EXTERNAL:
                    trayString = "4";
                    break;
                case ValueEnum.TRAY5_EXTERNAL:
                    trayString = "5";
                    break;
                case ValueEnum.TRAY6_EXTERNAL:
                    trayString = "6";
                    break;
                case ValueEnum.TRAY7_EXTERNAL:
                    trayString = "7";
                    break;
                case ValueEnum.TRAY8_EXTERNAL:
                    trayString = "8";
                    break;

                //SIDE - used only for booklet maker
                case ValueEnum.TRAY1_SIDE1:
                    trayString = "1";
                    break;
                case ValueEnum.TRAY2_SIDE1:
                    trayString = "2";
                    break;
                case ValueEnum.TRAY3_SIDE1:
                    trayString = "3";
                    break;
                case ValueEnum.TRAY4_SIDE1:
                    trayString = "4";
                    break;
                case ValueEnum.TRAY1_SIDE2:
                    trayString = "1";
                    break;
                case ValueEnum.TRAY2_SIDE2:
                    trayString = "2";
                    break;
                case ValueEnum.TRAY3_SIDE2:
                    trayString = "3";
                    break;
                case ValueEnum.TRAY4_SIDE2:
                    trayString = "4";
                    break;

                //INSERTER
                case ValueEnum.TRAY1_INSERTER:
                    trayString = "1";
                    break;
                case ValueEnum.TRAY2_INSERTER:
                    trayString = "2";
                    break;
                case ValueEnum.TRAY3_INSERTER:
                    trayString = "3";
                    break;
                case ValueEnum.TRAY4_INSERTER:
                    trayString = "4";
                    break;

                //OFT
                case ValueEnum.TRAY1_OFT:
                    trayString = "1";
                    break;
                case ValueEnum.TRAY2_OFT:
                    trayString = "2";
                    break;
                case ValueEnum.TRAY3_OFT:
                    trayString = "3";
                    break;
                case ValueEnum.TRAY4_OFT:
                    trayString = "4";
                    break;

                // Bypass trays have only two images. The "0" and "Info" buckets give Empty and
                // every other bucket gives Loaded. Example: level 101 maps to "0" and so Empty,
                // level 40 gives Loaded, and level 102 maps to Info and so Empty.
                case ValueEnum.TRAY_BYPASS:
                case ValueEnum.TRAY_MANUAL_BYPASS:
                case ValueEnum.TRAY_LARGE_CAPACITY_BYPASS:
                    trayString = "BPT";
                    if( levelString == "0" || levelString == "Info")
                    {
                        levelString = "Empty";
                    }
                    else
                    {
                        //Paper needed if empty is removed (Media not being counted down on printer)
                        levelString = "Loaded";
                    }
                    break;
                default:
                    trayString = "N";
                    break;
            }

            // Example: TRAY2 at level 30 returns "DeviceStatus_24_Tray2_25-49.png".
            return "DeviceStatus_24_Tray" + trayString + "_" + levelString + ".png";
        }

        /// <summary>
        /// Adds one PRINTER entry for each non-null status item that is not job data. The status
        /// text is split on whitespace, and a first token that is not all letters is shown as a
        /// separate message. Example: "12-345 Paper jam" gives message "12-345" and body "Paper
        /// jam". An empty text or one with leading whitespace gives an empty first token, which All
        /// treats as all letters, so no message is split off.
        /// </summary>
        private void CreatePrinterStatusItems(PrinterStatusData printerStatusData, ref List<ExtendedStatus> printerStatusItems)
        {
            if (printerStatusData != null)
            {
                for (int i = 0; i < printerStatusData.StatusList.Count; i++)
                {
                    if (printerStatusData.StatusList[i] != null && !printerStatusData.StatusList[i].IsJobData)
                    {
                        PrinterStatusData.StatusItem status = printerStatusData.StatusList[i];
                        Tuple<string, PrinterStatusEnum> statusInfo = GetStatusImageStringAndState(status.eStatus);
                        string statusImagePath = statusInfo.Item1;
                        string statusStringUri = ImageData.GetImagePath(statusImagePath);
                        BitmapImage statusImage = new BitmapImage(new Uri(statusStringUri, UriKind.Relative));
                        PrinterStatusEnum statusState = statusInfo.Item2;
                        // A null separator array makes Split break on any whitespace character.
                        var arrStrings = status.Status.Split(null);
                        string statusMessage = "";

                        if (!arrStrings[0].All(char.IsLetter))
                        {
                            statusMessage = arrStrings[0];
                        }

                        string statusBody = status.Status;

                        ExtendedStatus eStatus = new ExtendedStatus(ExtendedStatusEnum.PRINTER);
                        if (statusMessage != null && statusMessage != "")
                        {
                            // Replace removes every occurrence of the token in the text, not only
                            // the leading one, and Trim removes the space that followed it.
                            statusBody = statusBody.Replace(statusMessage, "").Trim();
                            eStatus.Update(statusImage, statusMessage, statusBody, statusState);
                        }
                        else
                        {
                            eStatus.Update(statusImage, statusBody, statusState);
                        }

                        printerStatusItems.Add(eStatus);
                    }
                }
            }
        }

        /// <summary>
        /// Pairs each alert status with an image file name and a display state. WARNING and
        /// PERMISSIONS_REQUIRED share the warning image, and any unlisted value is treated like
        /// UNKNOWN.
        /// </summary>
        private Tuple<string, PrinterStatusEnum> GetStatusImageStringAndState(PrinterStatusData.AlertStatus eStatus)
        {
            string statusImage = "";
            PrinterStatusEnum statusState = PrinterStatusEnum.UNKNOWN;
            switch (eStatus)
            {
                case PrinterStatusData.AlertStatus.OK:
                    statusImage = "DeviceStatus_24_Device_OK.png";
                    statusState = PrinterStatusEnum.READY;
                    break;
                case PrinterStatusData.AlertStatus.WARNING:
                    statusImage = "DeviceStatus_24_Device_Warning.png";
                    statusState = PrinterStatusEnum.WARNING;
                    break;
                case PrinterStatusData.AlertStatus.FAULT:
                    statusImage = "DeviceStatus_24_Device_Fault.png";
                    statusState = PrinterStatusEnum.ERROR;
                    break;
                case PrinterStatusData.AlertStatus.UNKNOWN:
                    statusImage = "DeviceStatus_24_Device_Unknown.png";
                    statusState = PrinterStatusEnum.UNKNOWN;
                    break;
                case PrinterStatusData.AlertStatus.PERMISSIONS_REQUIRED:
                    statusImage = "DeviceStatus_24_Device_Warning.png"; // "Permissions required" status uses the yellow warning triangle
                    statusState = PrinterStatusEnum.RESTRICTION;        // Label text for "Permissions required" status is "Restriction"
                    break;
                case PrinterStatusData.AlertStatus.ACTIVE:
                    statusImage = "DeviceStatus_24_Device_Active.png";
                    statusState = PrinterStatusEnum.PRINTING;
                    break;
                default:
                    statusImage = "DeviceStatus_24_Device_Unknown.png";
                    statusState = PrinterStatusEnum.UNKNOWN;
                    break;
            }

            return Tuple.Create(statusImage, statusState);
        }

        /// <summary>
        /// Closing hides this panel in the state manager and marks the device status and product
        /// mimic ids as UNRESTRICTED. The visible change is left to whatever reacts to those
        /// states.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModelServices.GetStateManager().SetStateForId("ui-extended-status", StateEnum.HIDDEN);
            _viewModelServices.GetStateManager().SetStateForId("ui-device-status", StateEnum.UNRESTRICTED);
            _viewModelServices.GetStateManager().SetStateForId("ui-product-mimic", StateEnum.UNRESTRICTED);
        }

        /// <summary>
        /// Reads the default value of HKCR\HTTP\shell\open\command, lowercases it and strips
        /// quotes. When arguments follow the executable, the text is cut just after the last
        /// ".exe". Example: c:\apps\browser.exe -url %1 becomes c:\apps\browser.exe, whose file
        /// name is "browser". Any exception, including one raised when the key is missing and
        /// OpenSubKey returns null, is swallowed and "" is returned.
        /// </summary>
        private string GetSystemDefaultBrowser()
        {
            string systemDefaultBrowser = "";
            RegistryKey key = null;
            try
            {
                key = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);
                string exePath = key.GetValue(null).ToString().ToLower().Replace("\"", "");

                if (!exePath.EndsWith("exe", StringComparison.InvariantCulture))
                {
                    // When ".exe" is absent, LastIndexOf returns -1, so the cut keeps the first 3
                    // characters. That name matches no known browser and ends up as "".
                    exePath = exePath.Substring(0, exePath.LastIndexOf(".exe") + 4);
                }

                systemDefaultBrowser = System.IO.Path.GetFileNameWithoutExtension(exePath);

                // Only four executable names map to display names. Every other name becomes "",
                // which makes BuildUI use the browser-less button texts.
                switch (systemDefaultBrowser)
                {
                    case "firefox":
                        systemDefaultBrowser = "Firefox";
                        break;
                    case "iexplore":
                        systemDefaultBrowser = "Internet Explorer";
                        break;
                    case "chrome":
                        systemDefaultBrowser = "Google Chrome";
                        break;
                    case "opera":
                        systemDefaultBrowser = "Opera";
                        break;              
                    default:
                        systemDefaultBrowser = "";
                        break;
                }
            }
            catch (Exception)
            {
                //ignore
            }
            finally
            {
                // The key is closed in finally whether or not reading it succeeded.
                if (key != null)
                {
                    key.Close();
                }
            }

            return systemDefaultBrowser;
        }

        private void CWISButton_Click(object sender, RoutedEventArgs e)
        {
            if (IPAddress != null && !IPAddress.Equals(""))
            {
                string address = IPAddress;

                try
                {
                    var ipAddress = System.Net.IPAddress.Parse(address);

                    if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                    {
                        address = Obrefen.Printers.Extensions.Common.Utility.IpAddressUtility.MakeIPv6AddressUrlReady(address);
                    }
                }
                catch
                {

                }             

                string url = "http://" + address;

                if (_viewModelServices.GetProductDataUtility().TryGetUrlStyle() == "Append8082")
                {
                    url += ":8082";
                }

                try
                {
                    // A launch failure is reported only through a debug assertion and shows
                    // nothing to the user.
                    System.Diagnostics.Process.Start(url);
                }
                catch (Exception ex)
                {
                    ObrefenDebug.Assert(false, ex.Message);
                }
            } 
        }

        /// <summary>
        /// The link itself is built and opened by the bidi utility.
        /// </summary>
        private void eSolutionsButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModelServices.GetBidiUtility().LaunchSmartESolutionsWebLink();
        }

        /// <summary>
        /// Asks the action center to open the dialog registered under the id
        /// "job-notification-dialog".
        /// </summary>
        private void JobNotificationButton_Click(object sender, RoutedEventArgs e)
        {
            ActionData data = new ActionData();
            data.Request = ActionRequest.OPEN_DIALOG;
            data.Dialog = "job-notification-dialog";
            
            _viewModelServices.GetActionCenter().TakeAction(data);
        }

        /// <summary>
        /// _panel must be assigned before BuildUI, because BuildUI adds the control to it.
        /// </summary>
        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        /// <summary>
        /// Uses Collapsed rather than Hidden, so a hidden tile takes no layout space.
        /// </summary>
        protected override void ProcessIsHiddenChanged()
        {
            if (IsHidden)
            {
                _control.Visibility = Visibility.Collapsed;
            }
            else
            {
                _control.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Changes to the enabled state have no effect on this tile.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {

        }
    }
}
