/*
 * Turns per-tray printer alert text into IPP-style XML for the input-trays-col attribute. Callers
 * first register tray source names with AddMediaSourceList, then pass each tray's
 * semicolon-separated key=value alert to AddPrinterMediaColList, and add extra media type, color
 * and feed-direction values through the other Add methods. ConstructPrinterInputTrayXmlTags then
 * walks the registered sources and writes, for index i, the i-th entry of each list that has one.
 * The lists line up only by position, so each tray must contribute its entries in the same order
 * its source was registered. Static tables map raw tray, media type and WxH size strings to IPP
 * keyword names through the TrayName and MediaSize getters and in AddMediaTypeList.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.Ipp
{
    /// <summary>
    /// PrinterInputTray
    /// https://www.endpoint.com/blog/2009/02/10/convert-dimensions-millimeters-csharp
    /// 
    ///  On a quick reference, letter size is 8.5 x 11 inches, while A4 is 8.27 x 11.69 inches.One inch is = 25.4 mm
    ///  So A4 is 210 x 296.9 mm
    ///  How did these values arise?
    ///  A4 is defined as 297 x 210 mm.
    ///
    ///Letter is 8.5" × 11" = 215.9 mm × 279.4 mm.
    /// </summary>
    public class PrinterInputTray
    {
        #region Attributes
        /// <summary>
        /// This dictionary stores the default mediasize entries and their corresponding media size names.
        /// </summary>
        static Dictionary<string, string> dictMediaSize = new Dictionary<string, string>()
        {
            //With default media size
            {"21590x27940", "na-letter"},
            {"21590x35560", "na-legal"},
            {"27940x43180", "ledger"},
            {"10160x15240", "na-4x6"},
            {"10800x14000", "na-4.25x5.5-postcard"},
            {"8890x13970", "na-3.5x5.5"},
            {"12700x17780", "na-5x7"},
            {"7620x12700", "na-3x5"},
            {"13970x21590", "invoice"},
            {"18415x26670", "executive"},
            {"20320x25400", "na-8x10"},
            {"21590x33020", "folio"},
            {"21590x34036", "na-8.5x13.4"},
            {"22860x27940", "na-letter-cover"},
            {"27940x38100", "na-11x15"},
            {"30480x45720", "na-12x18"},
            {"30480x48260", "na-12x19"},
            {"33020x45720", "na-13x18"},
            {"33020x48260", "na-13x19"},
            {"21000x29700", "iso-a4"},
            {"29700x42000", "iso-a3"},
            {"22300x29700", "iso-a4-wide"},
            {"22500x29700", "iso-a4-tab"},
            {"14800x21000", "iso-a5"},
            {"10500x14800", "iso-a6"},
            {"25000x35300", "iso-b4"},
            {"17600x25000", "iso-b5"},
            {"12500x17600", "iso-b6"},
            {"25700x36400", "jis-b4"},
            {"18200x25700", "jis-b5"},
            {"12800x18200", "jis-b6"},
            {"10000x14800", "jp-hagaki-postcard"},
            {"14800x20000", "jp-reply-postcard"},
            {"32000x45000", "sra3"},
            {"21500x31500", "metric-215x315-spanish-folio"},
            {"13335x18415", "na-5.25x7.25-envelope-a7"},
            {"22900x32400", "iso-c4-envelope-c4"},
            {"16200x22900", "iso-c5-envelope-c5"},
            {"11400x16200", "iso-c6-envelope-c6"},
            {"11000x22000", "iso-designated-long-envelope-dl"},
            {"15240x22860", "na-6x9-envelope"},
            {"22860x30480", "na-9x12-envelope"},
            {"9843x19050", "na-3.875x7.5-envelope-monarch"},
            {"9843x22543", "na-number-9-envelope"},
            {"10478x24130", "na-number-10-envelope"},
            {"9208x16510", "na-3.625x6.5-envelope-6.75"},
            {"11113x14605", "na-4.375x5.75-envelope-5.5"},
            {"12000x23500", "jp-120x235-envelope-choukei-3-gou"},
            {"9000x20500", "jp-90x205-envelope-choukei-4-gou"},
            //Default media size for undefined sizes
            {"0x0", "unknown"},
        };

        /// <summary>
        /// This dictionary stores the tray names and their corresponding ipp tray names.
        /// </summary>
        static Dictionary<string, string> dictTrayName = new Dictionary<string, string>()
        {
            {"tray1", "tray-1"},
            {"tray2", "tray-2"},
            {"tray3", "tray-3"},
            {"tray4", "tray-4"},
            {"tray5", "tray-5"},
            {"tray6", "tray-6"},
            {"tray7", "tray-7"},
            {"tray8", "tray-8"},
            {"tray9", "tray-9"},
            {"Manual Envelope", "manual"},
            {"Manual Paper", "manual"},
            {"MP feeder", "bypass-tray"},
        };

        /// <summary>
        /// This dictionary stores the media type names and their corresponding ipp media type names.
        /// </summary>
        static Dictionary<string, string> dictMediaType = new Dictionary<string, string>()
        {
            {"custom-media-type-customtype1", "custom1"},
            {"custom-media-type-customtype2", "custom2"},
            {"custom-media-type-customtype3", "custom3"},
            {"custom-media-type-customtype4", "custom4"},
            {"custom-media-type-customtype5", "custom5"},
            {"custom-media-type-customtype6", "custom6"},
            {"custom-media-type-customtype7", "custom7"},
            {"custom-media-type-recycled","stationery-recycled"},
            {"custom-media-type-coloredpaper","stationery-colored"},
            {"stationery-preprinted","stationery-pre-printed"},
            {"custom-media-type-rough","stationery-rough-surface"},
            {"custom-media-type-glossy","stationery-glossy"},
            {"custom-media-type-vinyllabel","labels-plastic"},
            {"custom-media-type-bond", "bond"},
            {"auto", "use-ready"}
        };


        /// <summary>
        /// mediaColorList
        /// </summary>
        List<string> mediaColorList;

        /// <summary>
        /// mediaNameList
        /// </summary>
        List<string> mediaNameList;

        /// <summary>
        /// mediaTypeList
        /// </summary>
        List<string> mediaTypeList;

        /// <summary>
        /// mediaSizeXList
        /// </summary>
        List<string> mediaSizeXList;

        /// <summary>
        /// mediaSizeYList
        /// </summary>
        List<string> mediaSizeYList;

        /// <summary>
        /// Raw dimunit values, one for each parsed alert that carries the key.
        /// ConstructPrinterInputTrayXmlTags reads only the first entry, so the first tray's unit
        /// governs the size handling of every tray.
        /// </summary>
        List<string> mediaDimUnitList;

        /// <summary>
        /// mediaSourceList
        /// </summary>
        List<string> mediaSourceList;

        /// <summary>
        /// trayCapList
        /// </summary>
        List<string> trayCapList;

        /// <summary>
        /// trayLevelList
        /// </summary>
        List<string> trayLevelList;

        /// <summary>
        /// trayStatusList
        /// </summary>
        List<string> trayStatusList;

        /// <summary>
        /// trayNameList
        /// </summary>
        List<string> trayNameList;

        /// <summary>
        /// trayPathList
        /// </summary>
        List<string> trayPathList;

        /// <summary>
        /// Parsed mediafeed and mediaxfeed values kept as integers for size-name lookup, with zero
        /// or negative readings stored as 0. The string fragment is added before each int is
        /// parsed, so the string lists are never shorter than these, which the in-place rewrite in
        /// ConstructPrinterInputTrayXmlTags relies on.
        /// </summary>
        List<int> mediaSizeIntXList;
        List<int> mediaSizeIntYList;

        /// <summary>
        /// Feed-orientation fragments from AddSourceFeedDirectionList, written first inside each
        /// tray's value collection.
        /// </summary>
        List<string> srcFeedDirectionList;
        #endregion

        #region Construct/Destruct
        /// <summary>
        /// Constructor
        /// </summary>
        public PrinterInputTray()
        {
            // Every list starts empty and nothing in this class clears it, so one instance gathers
            // entries across all calls until the XML is built.
            mediaColorList = new List<string>();
            mediaNameList = new List<string>();
            mediaTypeList = new List<string>();
            mediaSizeXList = new List<string>();
            mediaSizeYList = new List<string>();
            mediaDimUnitList = new List<string>();
            mediaSourceList = new List<string>();
            trayCapList = new List<string>();
            trayLevelList = new List<string>();
            trayStatusList = new List<string>();
            trayNameList = new List<string>();
            trayPathList = new List<string>();

            mediaSizeIntXList = new List<int>();
            mediaSizeIntYList = new List<int>();

            srcFeedDirectionList = new List<string>();
        }
        #endregion

        #region Miscellaneous

        /// <summary>
        /// MediaSize
        /// </summary>
        string mediasize = string.Empty;
        /// <summary>
        /// Reading the property replaces the stored value with its table name when it matches a key
        /// in dictMediaSize, such as 21000x29700 becoming iso-a4, and keeps that name for later
        /// reads. A value with no match is returned as set, and no mapped name is itself a key, so
        /// repeated reads give the same result.
        /// </summary>
        public string MediaSize
        {
            get
            {
                if (dictMediaSize.ContainsKey(mediasize))
                {
                    this.mediasize = dictMediaSize[this.mediasize];
                }
                return this.mediasize;
            }
            set
            {
                this.mediasize = value;
            }
        }

        /// <summary>
        /// TrayName
        /// </summary>
        string trayname = string.Empty;
        /// <summary>
        /// Works like MediaSize but through dictTrayName: a value set as tray1 reads back as
        /// tray-1, while tray-2 has no key and is returned unchanged.
        /// </summary>
        public string TrayName
        {
            get
            {
                if (dictTrayName.ContainsKey(trayname))
                {
                    this.trayname = dictTrayName[this.trayname];
                }
                return this.trayname;
            }
            set
            {
                this.trayname = value;
            }
        }

        /// <summary>
        /// This method is going to populate these four list mediaColorList,mediaNameList,mediaTypeList and mediaSourceList on per tray basis.
        /// <remarks>
        /// The order in which the following lines are added to 'alertStr' is important, 
        /// because all the lists are going to be populated on per tray basis.
        /// Based on 'BaseDevices::GetFuserTemperatureAlertDetails2' line
        ///[medianame=Postcard]; [mediacolor=White]; [status=OK]; [mediafeed=1488]; [medialong=1000]; [iconwidth=512]; [iconheight=512];
        ///[iconid=An another icon name for Tray-1.71238]; [dimunit=3]; [name=Tray-1.71238]; [mediatype=mediaType12834];
        /// [maxcapacity=100]; [papercategory=2]; [supplylevel=1]; [level=0]; [xfeeddir=0]; [special=0]; [mediasource=tray-1];
        /// </remarks>
        /// </summary>
        /// <param name="alertStr">String value</param>
        public void AddPrinterMediaColList(string alertStr)
        {
            // A null alert adds nothing. Any other alert is checked against the registered sources
            // first, so AddMediaSourceList has to be called for a tray before its alert arrives.
            if (alertStr != null)
            {
                try
                {
                    // i is shared by the source scan and the column loop below; only the flag
                    // carries the scan result forward.
                    int i = 0;
                    string mediaSource = string.Empty;
                    bool isObrefenMediaSource = false;
                    // Each registered source is tried in three spellings after name=: with hyphens
                    // removed, with hyphens as spaces, and unchanged. So source tray-1 matches
                    // name=tray1, name=tray 1 or name=tray-1 in the lowercased alert. The scan
                    // stops at the first match or at the first auto source, so sources registered
                    // after auto are never checked.
                    for (; i < mediaSourceList.Count; i++)
                    {
                        if (mediaSourceList[i].ToString().Equals("auto"))//Printer skipping/excluding the auto source tray
                        {
                            break;
                        }
                        mediaSource = "name=" + mediaSourceList[i].Replace("-", "");
                        if (alertStr.ToLower().Contains(mediaSource))
                        {
                            isObrefenMediaSource = true;
                            break;
                        }
                        mediaSource = "name=" + mediaSourceList[i].Replace("-", " ");
                        if (alertStr.ToLower().Contains(mediaSource))
                        {
                            isObrefenMediaSource = true;
                            break;
                        }
                        mediaSource = "name=" + mediaSourceList[i];
                        if (alertStr.ToLower().Contains(mediaSource))
                        {
                            isObrefenMediaSource = true;
                            break;
                        }
                    }

                    // Pieces are cut at each semicolon. A trailing semicolon yields an empty final
                    // piece, which ends the loop below through the key=value check.
                    var cols = alertStr.Split(';');
                    if (null == cols)
                    {
                        //Note: If null, not a valid string
                        return;
                    }
                    int colNumber = cols.Length;
                    int maxcapacity = 0;
                    int level = 0;

                    // Columns are read only when the alert named a registered source. Each
                    // recognised key appends one fragment to its list, so a tray's entries line up
                    // with other trays only if every alert supplies the same keys. maxcapacity and
                    // level start at 0 on each call and carry across the columns of this alert.
                    for (i = 0; isObrefenMediaSource && i < colNumber; i++)
                    {
                        string key = string.Empty, value = string.Empty;
                        string colVal = cols[i];
                        string[] subStrVal = colVal.Split('=');
                        bool isValidKeyValPair = false;
                        // A piece counts only when it splits into exactly two non-empty parts. A
                        // piece with no =, with an empty side, or with a second = stops the whole
                        // loop, and the rest of that alert is dropped. Keys are compared exactly,
                        // with case and surrounding spaces kept.
                        if (null != subStrVal && subStrVal.Length == 2
                            && !string.IsNullOrEmpty(subStrVal[0])
                            && !string.IsNullOrEmpty(subStrVal[1]))
                        {
                            key = subStrVal[0];
                            value = subStrVal[1];
                            isValidKeyValPair = true;
                        }
                        if (!isValidKeyValPair)
                        {
                            break;
                        }

                        // tray-capacity is written from the raw text before parsing, so a
                        // non-numeric value throws FormatException after its fragment has already
                        // been added.
                        if (key.Equals("maxcapacity"))
                        {
                            string mediaSrcAttr = string.Format("<{0} syntax=\"integer\">{1}</{0}>", "tray-capacity", value);
                            trayCapList.Add(mediaSrcAttr);
                            // maxcapacity must come before level in the report. Otherwise the
                            // level is reported as 0.
                            maxcapacity = int.Parse(value);
                        }
                        if (key.Equals("level"))
                        {
                            string mediaSrcAttr = string.Empty;
                            // A negative level, or one with no capacity known, is reported as 0.
                            // Otherwise the value is a percentage of capacity: level 25 with
                            // maxcapacity 100 gives 0.25 * 100 = 25.
                            level = int.Parse(value);
                            if (level < 0 || maxcapacity == 0)
                            {
                                mediaSrcAttr = string.Format("<{0} syntax=\"integer\">{1}</{0}>", "tray-level", 0);
                            }
                            else
                            {
                                // Example "4" devide by "4" is equal to "1" is equal to "100" printer value.
                                int printerLevelVal = Convert.ToInt32(decimal.ToDouble(decimal.Divide(level, maxcapacity)) * 100);
                                // Convert.ToInt32 rounds the double to the nearest integer, with
                                // halves going to even: level 1 of 3 gives 33.33 and then 33, and
                                // level 2 of 3 gives 66.67 and then 67.
                                mediaSrcAttr = string.Format("<{0} syntax=\"integer\">{1}</{0}>", "tray-level", printerLevelVal);
                            }
                            trayLevelList.Add(mediaSrcAttr);
                        }
                        if (key.Equals("status"))
                        {
                            string mediaSrcAttr = string.Empty;
                            // Status 0 becomes ready and 11 becomes empty; any other code is
                            // written unchanged as the tray-status text.
                            if (value.Equals("0"))
                            {
                                mediaSrcAttr = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "tray-status", "ready");
                            }
                            else if (value.Equals("11"))
                            {
                                mediaSrcAttr = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "tray-status", "empty");
                            }
                            else
                            {
                                mediaSrcAttr = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "tray-status", value);
                            }
                            trayStatusList.Add(mediaSrcAttr);
                        }
                        if (key.Equals("name"))
                        {
                            string mediaTrayName = string.Empty;
                            // The test looks at the whole alert, case-sensitively, not just the
                            // name value, so manual or alternate anywhere in it makes this tray
                            // bypass-tray.
                            if (alertStr.Contains("manual") || alertStr.Contains("alternate"))
                            {
                                mediaTrayName = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "tray-name", "bypass-tray");
                            }
                            else
                            {
                                // Spaces become hyphens and the result is lowercased before it
                                // goes through the TrayName table: Tray 3 becomes tray-3, and
                                // Tray3 becomes tray3 and reads back as tray-3.
                                string trayName = value.Replace(" ", "-");
                                TrayName = trayName.ToLower();
                                mediaTrayName = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "tray-name", TrayName);
                            }
                            trayNameList.Add(mediaTrayName);
                        }
                        if (key.Equals("type"))
                        {
                            string mediaSrcPathType = string.Empty;
                            // A type key only decides the paper path. sheetFeedManual anywhere in
                            // the alert, matched case-sensitively, selects bypass-tray; otherwise
                            // the path is normal.
                            if (alertStr.Contains("sheetFeedManual") == true)
                            {
                                mediaSrcPathType = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "tray-paper-path", "bypass-tray");
                            }
                            else
                            {
                                mediaSrcPathType = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "tray-paper-path", "normal");
                            }
                            trayPathList.Add(mediaSrcPathType);
                        }
                        //<media-col >
                        if (key.Equals("mediacolor"))
                        {
                            string mediaSrcAttr = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "media-color", value);
                            mediaColorList.Add(mediaSrcAttr);
                        }
                        if (key.Equals("medianame"))
                        {
                            //Note: Handled in ConstructPrinterInputTrayXmlTags
                            string mediaSrcAttr = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "media-size-name", value);
                            mediaNameList.Add(mediaSrcAttr);
                        }
                        if (key.Equals("mediatype"))
                        {
                            string mediaSrcAttr = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "media-type", value);
                            mediaTypeList.Add(mediaSrcAttr);
                        }
                        // dimunit is kept raw, without XML, because it is only compared against 3
                        // and micrometers when size names are built.
                        if (key.Equals("dimunit"))
                        {
                            mediaDimUnitList.Add(value);
                        }
                        //<media-size>
                        if (key.Equals("mediafeed"))
                        {
                            string mediaSrcAttr = string.Format("<{0} syntax=\"integer\">{1}</{0}>", "x-dimension", value);
                            mediaSizeXList.Add(mediaSrcAttr);

                            // The x-dimension fragment holds the raw value, and
                            // ConstructPrinterInputTrayXmlTags may later overwrite it with a
                            // converted, reordered one. Zero and negative readings go into the int
                            // list as 0.
                            int mediaSizeX = int.Parse(value);
                            if (mediaSizeX > 0)
                            {
                                mediaSizeIntXList.Add(mediaSizeX);
                            }
                            else
                            {
                                mediaSizeIntXList.Add(0);
                            }
                        }
                        if (key.Equals("mediaxfeed"))
                        {
                            string mediaSrcAttr = string.Format("<{0} syntax=\"integer\">{1}</{0}>", "y-dimension", value);
                            mediaSizeYList.Add(mediaSrcAttr);

                            // Same handling as mediafeed, for the y-dimension.
                            int mediaSizeY = int.Parse(value);
                            if (mediaSizeY > 0)
                            {
                                mediaSizeIntYList.Add(mediaSizeY);
                            }
                            else
                            {
                                mediaSizeIntYList.Add(0);
                            }
                        }
                    }//for
                }
                catch (Exception)
                {
                    // Exceptions, such as FormatException from int.Parse, reach the caller
                    // unchanged. Entries appended before the failure stay in their lists.
                    throw;
                }
            }
        }//end of AddPrinterMediaColList()

        /// <summary>
        /// This method is going to populate mediaTypeList.
        /// </summary>
        /// <param name="val">String value for mediaType</param>
        public void AddMediaTypeList(string val)
        {
            try
            {
                if (!string.IsNullOrEmpty(val))
                {
                    // Known names are swapped for their IPP keywords, for example
                    // custom-media-type-bond to bond and auto to use-ready; unknown names are
                    // written unchanged. Null or empty input adds nothing.
                    if (dictMediaType.ContainsKey(val))
                    {
                        val = dictMediaType[val];
                    }
                    string mediaSrcAttr = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "media-type", val);
                    mediaTypeList.Add(mediaSrcAttr);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }//end of AddMediaTypeList()


        /// <summary>
        /// This method is going to populate mediaSourceList.
        /// </summary>
        /// <param name="val">String value for tray name</param>
        public void AddMediaSourceList(string val)
        {
            try
            {
                // Null or empty names are dropped. The order of calls sets the tray order of the
                // XML output and the order of the source scan in AddPrinterMediaColList.
                if (!string.IsNullOrEmpty(val))
                {
                    mediaSourceList.Add(val);
                }
            }
            //Ignore: The method that calls this might not get a valid string
            catch (Exception)
            {
            }
        }//end of AddMediaSourceList()

        /// <summary>
        /// This method is going to replace the "auto" value in mediaTypeList list.
        /// </summary>
        /// <param name="val">String value</param>
        public void RepalceMediaTypeAutoVal(string val)
        {
            try
            {
                if (!string.IsNullOrEmpty(val))
                {
                    // Every occurrence of auto anywhere in each stored fragment is replaced, not
                    // only a whole keyword value. AddMediaTypeList maps a plain auto to use-ready
                    // first, so what this reaches are raw mediatype values from
                    // AddPrinterMediaColList and longer names that contain auto.
                    int count = mediaTypeList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        string obj = mediaTypeList[i].ToString();
                        if (obj.Contains("auto"))
                        {
                            obj = obj.Replace("auto", val);

                            mediaTypeList[i] = obj;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }//end of RepalceMediaTypeAutoVal

        /// <summary>
        /// This method is going to populate mediaColorList.
        /// </summary>
        /// <param name="val">String value for media color</param>
        public void AddMediaColorList(string val)
        {
            try
            {
                if (!string.IsNullOrEmpty(val))
                {
                    //Note: Handled in ConstructPrinterInputTrayXmlTags
                    string mediaSrcAttr = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "media-color", val);
                    mediaColorList.Add(mediaSrcAttr);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }//end of AddMediaColorList()

        /// <summary>
        /// covertMediaSize
        /// Added Round so as to produce result with required precision without bothering about the 
        /// values which aren't significant enough to justify the correct output.
        /// </summary>
        /// <param name="mediafeed">int</param>
        /// <param name="round">decimal precision</param>
        private int covertMediaSize(int mediafeed, int round = 100)
        {
            // mediafeed / round is integer division, so the fraction is dropped before the value
            // is multiplied by 25.4. For 850: 850 / 100 = 8, and 8 * 25.4 = 203.2, so n = 203. r
            // only tests whether the finer product (850 / 10) * 25.4, about 2159, leaves a
            // remainder mod 10.
            int n = ((int)((mediafeed / round) * 25.4));
            int r = (int)((((mediafeed / 10) * 25.4) % 10));

            // When that test is nonzero, n is snapped to a multiple of round. 850 gives n 203,
            // remainder 3, result 200. 1100 gives n 279, remainder 79, result 300. 82600 gives n
            // 20980, remainder 80, result 21000. A zero test returns n unsnapped.
            if (r != 0)
            {
                int q = n / round;
                r = n % round;

                // A remainder of exactly round / 2 rounds down, because the test is strictly
                // greater than.
                q = r > (round / 2) ? ((q * round) + round) : (q * round);
                return q;
            }
            else
            {
                return n;
            }
        }

        /// <summary>
        /// This method is going to populate 'srcFeedDirectionList' list.
        /// </summary>
        /// <param name="val">String value for feed direction</param>
        public void AddSourceFeedDirectionList(string val)
        {
            try
            {
                // Null or empty values add nothing. Entries are matched to trays by position, so a
                // skipped value moves later trays' orientations down by one index.
                if (!string.IsNullOrEmpty(val))
                {
                    //Note: Handled in ConstructPrinterInputTrayXmlTags
                    string mediaSrcAttr = string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "feed-orientation", val);
                    srcFeedDirectionList.Add(mediaSrcAttr);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }//end of AddSourceFeedDirectionList()

        /// <summary>
        /// This method is going to construct the printer input tray xml tags.
        /// <remarks>
        /// - The order in which the following lines are added to 'media-col'--is imp, 
        ///   for media column correctness.
        /// - Not adding media type for 'manual permanent' and 'manual envelop' 
        ////  source trays because cti issue notification is coming like as shown below.
        ///<![CDATA[
        ///"[notificationtype=applicationcti];
        /// [application=detailedstatus];[event=invalidtraypaperattributemissingrequired];
        /// [traynumber=1440346809449];[severity=warning];[missingattribute=mediaType];
        /// [missingattributevalue=stationery]; [optionalmissingattribute=mediaType];
        /// [optionalmissingattributevalue=stationery];[name=Manual Permanent Tray]"
        ///]]>
        /// </remarks>
        /// </summary>
        /// <returns>Returns a string type ipp xml attributes for input tray</returns>
        public string ConstructPrinterInputTrayXmlTags()
        {
            // Any exception is logged and rethrown, so the empty starting value is never returned.
            string xmlOutput = string.Empty;
            int i = 0;

            try
            {
                //input-trays-col
                int mediaSourceListCount = mediaSourceList.Count;
                // The fragments are concatenated into one string with no whitespace between
                // elements, and the closing tags follow in fixed nesting order.
                xmlOutput = "<input-trays-col syntax=\"1setOf\">";
                // One value collection is written per registered source, in registration order.
                // For each list, entry i is written only if the list has one and it is non-empty,
                // so a short list leaves its element out for the later trays.
                for (; i < mediaSourceListCount; i++)
                {
                    //value 
                    xmlOutput += "<value syntax=\"collection\">";
                    //<feed-orientation syntax="keyword">long-edge-first</feed-orientation>
                    if (srcFeedDirectionList.Count > 0 && i < srcFeedDirectionList.Count
                        && !string.IsNullOrEmpty(srcFeedDirectionList[i].ToString()))
                    {
                        xmlOutput += srcFeedDirectionList[i].ToString();
                    }
                    if (trayCapList.Count > 0 && i < trayCapList.Count
                        && !string.IsNullOrEmpty(trayCapList[i].ToString()))
                    {
                        xmlOutput += trayCapList[i].ToString();
                    }
                    if (trayLevelList.Count > 0 && i < trayLevelList.Count
                        && !string.IsNullOrEmpty(trayLevelList[i].ToString()))
                    {
                        xmlOutput += trayLevelList[i].ToString();
                    }
                    if (trayStatusList.Count > 0 && i < trayStatusList.Count
                        && !string.IsNullOrEmpty(trayStatusList[i].ToString()))
                    {
                        xmlOutput += trayStatusList[i].ToString();
                    }
                    if (trayNameList.Count > 0 && i < trayNameList.Count
                        && !string.IsNullOrEmpty(trayNameList[i].ToString()))
                    {
                        xmlOutput += trayNameList[i].ToString();
                    }
                    if (trayPathList.Count > 0 && i < trayPathList.Count
                        && !string.IsNullOrEmpty(trayPathList[i].ToString()))
                    {
                        xmlOutput += trayPathList[i].ToString();
                    }
                    //<media-col>
                    xmlOutput += "<media-col syntax =\"collection\">";

                    // Inside media-col the order is color, size name, type, then the media-size
                    // collection.
                    if (mediaColorList.Count > 0 && i < mediaColorList.Count
                        && !string.IsNullOrEmpty(mediaColorList[i].ToString()))
                    {
                        xmlOutput += mediaColorList[i].ToString();
                    }
                    //Note: Handling the case where the value received is not a complete meadiasize name. ex: custsom size
                    //Note: Handling the case where the medianame is received as empty. ex: Manual feed
                    if (mediaNameList.Count > 0 && i < mediaNameList.Count
                        && mediaSizeIntXList.Count > 0 && i < mediaSizeIntXList.Count
                        && mediaSizeIntYList.Count > 0 && i < mediaSizeIntYList.Count
                        && mediaDimUnitList != null && mediaDimUnitList.Count > 0
                        && !string.IsNullOrEmpty(mediaDimUnitList[0].ToString())
                        && (mediaDimUnitList[0].ToString().Equals("3"))// mm*100
                      )
                    {
                        // Runs when the alerts carried medianame and the first dimunit is 3. Both
                        // dimensions go through covertMediaSize and the smaller becomes x, so
                        // 82600 by 116900 becomes 21000 by 29700, and MediaSize reads back as
                        // iso-a4 in either orientation. The size fragments at i are rewritten to
                        // match. The medianame fragments themselves are never written; their count
                        // only selects this branch.
                        string xmlAttr;
                        var valX = mediaSizeIntXList[i];
                        var valY = mediaSizeIntYList[i];
                        valX = covertMediaSize(valX);
                        valY = covertMediaSize(valY);

                        if (valX < valY)
                        {
                            MediaSize = string.Format("{0}x{1}", valX, valY);
                            xmlAttr = string.Format("<{0} syntax=\"integer\">{1}</{0}>", "x-dimension", valX);
                            mediaSizeXList[i] = xmlAttr; // updated values to shared list
                            xmlAttr = string.Format("<{0} syntax=\"integer\">{1}</{0}>", "y-dimension", valY);
                            mediaSizeYList[i] = xmlAttr; // updated values to shared list
                        }
                        else
                        {
                            MediaSize = string.Format("{1}x{0}", valX, valY);
                            xmlAttr = string.Format("<{0} syntax=\"integer\">{1}</{0}>", "x-dimension", valY);
                            mediaSizeXList[i] = xmlAttr;
                            xmlAttr = string.Format("<{0} syntax=\"integer\">{1}</{0}>", "y-dimension", valX);
                            mediaSizeYList[i] = xmlAttr;
                        }
                        // The getter maps the WxH string through dictMediaSize; a size with no
                        // entry is written as the numeric string, for example 200x300.
                        xmlOutput += string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "media-size-name", MediaSize);
                    }
                    // Runs only when no alert carried medianame at all, so it never overlaps the
                    // branch above. If medianame entries exist but the first dimunit is not 3,
                    // neither branch runs and no media-size-name is written. Here the raw integers
                    // skip covertMediaSize.
                    if (mediaNameList.Count == 0
                        && mediaSizeIntXList.Count > 0 && i < mediaSizeIntXList.Count
                        && mediaSizeIntYList.Count > 0 && i < mediaSizeIntYList.Count
                        )
                    {
                        var valX = mediaSizeIntXList[i];
                        var valY = mediaSizeIntYList[i];
                        // Micrometer values are divided by 10 and then ordered smaller first:
                        // 297000 and 210000 give 21000x29700, which reads back as iso-a4. Unlike
                        // the branch above, the size fragments are left as parsed.
                        if (mediaDimUnitList != null && mediaDimUnitList.Count > 0
                            && !string.IsNullOrEmpty(mediaDimUnitList[0].ToString())
                            && mediaDimUnitList[0].ToString().Equals("micrometers") //micrometers
                            )
                        {
                            valX /= 10; //micrometers
                            valY /= 10; //micrometers
                        }
                        if (valX < valY)
                        {
                            MediaSize = string.Format("{0}x{1}", valX, valY);
                        }
                        else
                        {
                            MediaSize = string.Format("{1}x{0}", valX, valY);
                        }
                        xmlOutput += string.Format("<{0} syntax=\"keyword\">{1}</{0}>", "media-size-name", MediaSize);
                    }

                    // Media type fragments come from AddPrinterMediaColList and AddMediaTypeList
                    // in call order, so index i is the i-th fragment whichever method added it.
                    if (mediaTypeList.Count > 0 && i < mediaTypeList.Count
                        && !string.IsNullOrEmpty(mediaTypeList[i].ToString()))
                    {
                        xmlOutput += mediaTypeList[i].ToString();
                    }
                    //media-size
                    xmlOutput += "<media-size syntax =\"collection\">";

                    //media-size
                    if (mediaSizeXList.Count > 0 && i < mediaSizeXList.Count
                        && !string.IsNullOrEmpty(mediaSizeXList[i].ToString()))
                    {
                        // These are the fragments as parsed, or as rewritten for this tray by the
                        // first size-name branch.
                        xmlOutput += mediaSizeXList[i].ToString();
                    }
                    if (mediaSizeYList.Count > 0 && i < mediaSizeYList.Count
                        && !string.IsNullOrEmpty(mediaSizeYList[i].ToString()))
                    {
                        xmlOutput += mediaSizeYList[i].ToString();
                    }

                    xmlOutput += "</media-size>";
                    //media-size close

                    xmlOutput += "</media-col>";
                    //media-col close

                    xmlOutput += "</value>";
                }
                xmlOutput += "</input-trays-col>";
            }
            catch (System.Exception e)
            {
                // The message joins the exception text and stack trace for Logging.LogErr, then
                // the original exception is rethrown so the caller still sees the failure.
                string msg = "Unable to construct printer input tray xml tags : " + e.Message + e.StackTrace;
                Logging.LogErr(msg);
                throw;
            }
            return xmlOutput;
        }//end of ConstructPrinterInputTrayXmlTags()

        #endregion
    }//end of printer input tray
}
