/*
 * Holds one loaded-stock entry for a tray: the raw media size, type, colour, tray name, paper path
 * and dimensions, plus the text shown for each. The constructor stores the values and then calls
 * SetDisplayStrings to fill the text. SetDisplayStrings takes one of two lookup paths, chosen by a
 * flag. One path uses the UI string request manager with data-model requests. The other uses
 * print-ticket display strings from the data model manager, keyed by attribute name.
 * UpdateDisplayStrings can later overwrite the text without touching the stored values, and
 * ToString picks the tray text, else the size text, as the entry's name.
 */
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    using System;
    using CoreInterop;
    using static ObbeNo.DataModelIdsClr;

    /// <summary>
    /// Class to hold loaded stock data.
    /// </summary>
    public class LoadedStockData
    {
        #region Private Variable
        /// <summary>
        /// UI services Refrence.
        /// </summary>
        private IUIServices _uiServices;

        /// <summary>
        /// Data Model Manager.
        /// </summary>
        private IDataModelManager _dataModelManager;

        #endregion Private Variable

        
        #region Enum
        /// <summary>
        /// Menu handling choice for this stock entry; the constructor stores it unchanged in
        /// LoadedStockOption, and nothing in this class reads it back.
        /// </summary>
        public enum LoadedStockOptions
        {
            UseInLoadedStockMenu,
            HideFromLoadedStockMenu,
            /// <summary>
            /// Fallback member for an option that matches neither menu choice.
            /// </summary>
            Unknown
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets Size.
        /// </summary>
        public ValueEnum Size { get; private set; }

        /// <summary>
        ///  Gets or sets paper path.
        /// </summary>
        public ValueEnum PaperPath { get; private set; }

        /// <summary>
        /// Gets or sets Type.
        /// </summary>
        public ValueEnum Type { get; private set; }

        /// <summary>
        /// Gets or sets Color.
        /// </summary>
        public ValueEnum? Color { get; private set; }

        /// <summary>
        /// Gets or sets SizeDisplayString.
        /// </summary>
        public string SizeDisplayString { get; private set; }

        /// <summary>
        /// Gets or sets ColorDisplayString.
        /// </summary>
        public string ColorDisplayString { get; private set; }

        /// <summary>
        /// Gets or sets TypeDisplayString.
        /// </summary>
        public string TypeDisplayString { get; private set; }

        /// <summary>
        /// Gets or sets TrayName.
        /// </summary>
        public ValueEnum TrayName { get; private set; }

        /// <summary>
        /// Gets or sets TrayNameDisplayString.
        /// </summary>
        public string TrayNameDisplayString { get; private set; }

        /// <summary>
        /// Gets or sets TrayLevel.
        /// </summary>
        public int TrayLevel { get; private set; }

        /// <summary>
        /// Gets or sets XDimension.
        /// </summary>
        public DimensionClr XDimension { get; private set; }

        /// <summary>
        /// Gets or sets YDimension.
        /// </summary>
        public DimensionClr YDimension { get; private set; }

        /// <summary>
        /// Gets or sets LoadedStockOption.
        /// </summary>
        public LoadedStockOptions LoadedStockOption { get; private set; }
        #endregion Properties

        #region Public Functions

        /// <summary>
        /// Initializes a new instance of
        /// the <see cref="LoadedStockData" /> class.
        /// </summary>
        /// <param name="dataModelManager">
        /// Refrence to data model manager.
        /// </param>
        /// <param name="uiServices">
        /// Refrence to UI Services.
        /// </param>
        /// <param name="unconfirmedAsterisk">
        /// UnconfirmedAsterisk string.
        /// </param>
        /// <param name="trayLevel">
        /// Tray Level.
        /// </param>
        /// <param name="trayName">
        /// Tray Name.
        /// </param>
        /// <param name="eLoadedStockOption">
        /// Loaded Stock Option.
        /// </param>
        /// <param name="size">
        /// Size.
        /// </param>
        /// <param name="isSizeDisplayStringDataInDataModel">
        /// isSizeDisplayStringDataInDataModel.
        /// </param>
        /// <param name="xDimension">
        /// Xdimension.
        /// </param>
        /// <param name="yDimension">
        /// Ydimension.
        /// </param>
        /// <param name="type">
        /// Type.
        /// </param>
        public LoadedStockData(
            IDataModelManager dataModelManager,
            IUIServices uiServices,
            string unconfirmedAsterisk,
            int trayLevel,
            LoadedStockOptions eLoadedStockOption,
            ValueEnum trayName,
            ValueEnum size,
            bool isSizeDisplayStringDataInDataModel, 
            DimensionClr xDimension,
            DimensionClr yDimension,
            ValueEnum type,
            ValueEnum paperPath,
            ValueEnum? color = null)
        {
            // Both service references must be set before SetDisplayStrings runs below, because
            // every lookup path goes through one or the other.
            this._uiServices = uiServices;
            this._dataModelManager = dataModelManager;
            this.Size = size;
            this.XDimension = xDimension;
            this.YDimension = yDimension;
            this.Type = type;
            // Color stays null when the caller omits it; both lookup paths then skip the colour
            // lookup, so ColorDisplayString keeps its default of null.
            this.Color = color;
            this.TrayName = trayName;
            this.TrayLevel = trayLevel;
            this.PaperPath = paperPath;
            this.LoadedStockOption = eLoadedStockOption;
            // Display strings are computed once here from the same arguments just stored; after
            // this only UpdateDisplayStrings or another SetDisplayStrings call changes them.
            this.SetDisplayStrings(
                    size,
                    color,
                    type,
                    trayName,
                    isSizeDisplayStringDataInDataModel,
                    unconfirmedAsterisk,
                paperPath);
        }

        #endregion Public Functions

        /// <summary>
        /// Public Function to get
        /// loaded stock display Strings
        /// </summary>
        /// <param name="mediaSize">
        /// Media Size.
        /// </param>
        /// <param name="mediaColor">
        /// Media Color.
        /// </param>
        /// <param name="mediaType">
        /// Media Type.
        /// </param>
        /// <param name="trayName">
        /// Tray Name.
        /// </param>
        /// <param name="isSizeDisplayStringDataInDataModel">
        /// isSizeDisplayStringDataInDataModel.
        /// </param>
        /// <param name="unconfirmedAsterisk">
        /// Unconfirmed Asterisk.
        /// </param>
        public void SetDisplayStrings(
            ValueEnum mediaSize,
            ValueEnum? mediaColor,
            ValueEnum mediaType,
            ValueEnum trayName,
            bool isSizeDisplayStringDataInDataModel,
            string unconfirmedAsterisk,
            ValueEnum paperPath)
        {
            // True selects per-feature lookups through the string request manager with
            // FROM_DATA_MODEL requests. False selects print-ticket strings keyed by "media-size",
            // "media-type", "media-color" and "input-tray", with the request manager used only as
            // a fallback for an empty tray name.
            if (isSizeDisplayStringDataInDataModel)
            {
                // A fresh StringData with an empty base string and FROM_DATA_MODEL request; the
                // manager writes the looked-up text into its DisplayString.
                StringData sizeStringData = new StringData(
                        string.Empty,
                        StringRequest.FROM_DATA_MODEL,
                        false);
                // With FROM_DATA_MODEL, a product override for this feature and value wins if one
                // exists and loads to non-empty text. Otherwise the option feature manager
                // supplies the value's display string. If no option feature manager exists for the
                // feature, DisplayString is set to empty.
                this._uiServices.GetStringRequestManager().UpdateDisplayString(
                        sizeStringData,
                        new FeatureIdentifierClr(FeatureEnum.FACELETS_PAPER_SIZE_STD),
                        mediaSize);
                // The exact, case-sensitive text "unspecified" from the lookup is swapped for the
                // localized IDS_UNKNOWN resource; any other text, including empty, is used as is.
                if (sizeStringData.DisplayString.Equals("unspecified"))
                {
                    // LoadString searches TextResources, then TemporaryStrings, and asserts if the
                    // id is in neither.
                    SizeDisplayString =
                        this._uiServices.GetStringRequestManager().LoadString("IDS_UNKNOWN", true);
                }
                else
                {
                    SizeDisplayString = sizeStringData.DisplayString;
                }

                // Colour uses its own StringData so a failed lookup cannot leave a previous
                // field's text behind.
                StringData mediaStringData = new StringData(
                        string.Empty,
                        StringRequest.FROM_DATA_MODEL,
                        false);
                // No colour value means no lookup at all, so ColorDisplayString is not assigned in
                // this branch.
                if (mediaColor != null)
                {
                    this._uiServices.GetStringRequestManager().UpdateDisplayString(
                            mediaStringData,
                            new FeatureIdentifierClr(FeatureEnum.MEDIA_COLOR, FeatureEnum.MEDIA_COLOR_CUSTOM),
                            mediaColor.Value);
                    if (mediaStringData.DisplayString.Equals("unspecified"))
                    {
                        ColorDisplayString =
                           this._uiServices.GetStringRequestManager().LoadString("IDS_UNKNOWN", true);
                    }
                    else
                    {
                        ColorDisplayString = mediaStringData.DisplayString;
                    }
                }

                StringData mediaTypeStringData = new StringData(
                        string.Empty,
                        StringRequest.FROM_DATA_MODEL,
                        false);
                // Type is looked up under a feature identifier built from MEDIA_COLOR and
                // MEDIA_TYPE, and the same "unspecified" substitution follows.
                this._uiServices.GetStringRequestManager().UpdateDisplayString(
                        mediaTypeStringData,
                        new FeatureIdentifierClr(FeatureEnum.MEDIA_COLOR, FeatureEnum.MEDIA_TYPE),
                        mediaType);
                if (mediaTypeStringData.DisplayString.Equals("unspecified"))
                {
                    TypeDisplayString =
                      this._uiServices.GetStringRequestManager().LoadString("IDS_UNKNOWN", true);
                }
                else
                {
                    TypeDisplayString = mediaTypeStringData.DisplayString;
                }
                // Tray text is resolved in two steps: the data-model string first, then a
                // model-specific mapping to localized names below.
                StringData trayNameStringData = new StringData(
                            string.Empty,
                            StringRequest.FROM_DATA_MODEL,
                            false);
                this._uiServices.GetStringRequestManager().UpdateDisplayString(
                        trayNameStringData,
                        new FeatureIdentifierClr(FeatureEnum.TRAY, FeatureEnum.SOURCE_TRAY),
                        trayName);
                // The product model name decides whether raw tray identifiers are replaced by
                // localized tray labels.
                string ModelName = this._dataModelManager.GetProductDataUtility().GetProductModelName();
                // Only two exact model-name strings take the mapping path; every other model,
                // including a null name, shows the data-model tray text unchanged.
                if (ModelName == "Obrefen Enhanced Mode - Black & White" || ModelName == "Obrefen Enhanced Mode - Color")
                {
                    // On those models the bypass paper path overrides the tray name entirely,
                    // whatever trayName holds.
                    if (paperPath == ValueEnum.PAPER_PATH_BYPASS)
                    {
                        TrayNameDisplayString =
                           this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_BYPASS_TRAY");
                    }
                    else
                    {
                        // Maps the data-model tray identifier to a resource id. For example,
                        // "tray-3" becomes the text of IDS_TRAY_3. Only "tray-1" through "tray-9"
                        // are mapped, so "tray-10" or any other text falls to the default case.
                        switch (trayNameStringData.DisplayString)
                        {
                            case "tray-1":
                            {
                                TrayNameDisplayString =
                                   this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_1");
                            }

                            break;
                            case "tray-2":
                            {
                                TrayNameDisplayString =
                                   this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_2");
                            }

                            break;
                            case "tray-3":
                            {
                                TrayNameDisplayString =
                                   this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_3");
                            }

                            break;
                            case "tray-4":
                            {
                                TrayNameDisplayString =
                                   this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_4");
                            }

                            break;
                            case "tray-5":
                            {
                                TrayNameDisplayString =
                                   this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_5");
                            }

                            break;
                            case "tray-6":
                            {
                                TrayNameDisplayString =
                                   this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_6");
                            }

                            break;
                            case "tray-7":
                            {
                                TrayNameDisplayString =
                                   this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_7");
                            }

                            break;
                            case "tray-8":
                            {
                                TrayNameDisplayString =
                                   this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_8");
                            }

                            break;
                            case "tray-9":
                            {
                                TrayNameDisplayString =
                                   this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_9");
                            }

                            break;
                            // Unmatched identifiers keep the raw data-model text rather than
                            // becoming empty or unknown.
                            default:
                            {
                                TrayNameDisplayString = trayNameStringData.DisplayString;
                            }

                            break;
                        }
                    }
                }
                else
                {
                    // Models outside the two named ones skip the bypass check and the tray
                    // mapping.
                    TrayNameDisplayString = trayNameStringData.DisplayString;
                }
            }
            else
            {
                // Print-ticket path. An unknown size shows the localized unknown string and never
                // reaches the print-ticket size lookup.
                if (mediaSize == ValueEnum.DM_VALUE_ENUM_UNKNOWN)
                {
                    this.SizeDisplayString = this.GetUnknownPaperSizeString();

                    // With unknown size and unknown type, TypeDisplayString is not assigned and
                    // keeps its default of null.
                    if (mediaType != ValueEnum.DM_VALUE_ENUM_UNKNOWN)
                    {
                        TypeDisplayString =
                            this._dataModelManager.GetPrintTicketDisplayStringForValueEnum(
                                mediaType,
                                "media-type");
                    }
                }
                else
                {
                    // Known size: size text comes from the print-ticket display string for the
                    // "media-size" attribute.
                    SizeDisplayString =
                        this._dataModelManager.GetPrintTicketDisplayStringForValueEnum(
                            mediaSize,
                            "media-size");

                    // Known size with unknown type shows the caller's unconfirmedAsterisk string
                    // as the type text. So size A4 with type unknown gives the A4 text plus the
                    // asterisk marker.
                    if (mediaType == ValueEnum.DM_VALUE_ENUM_UNKNOWN)
                    {
                        TypeDisplayString = unconfirmedAsterisk;
                    }
                    else
                    {
                        TypeDisplayString =
                            this._dataModelManager.GetPrintTicketDisplayStringForValueEnum(
                                mediaType,
                                "media-type");
                    }
                }

                // Colour is looked up only when a value was given, under the "media-color"
                // attribute.
                if (mediaColor != null)
                {
                    this.ColorDisplayString =
                        this._dataModelManager.GetPrintTicketDisplayStringForValueEnum(
                            mediaColor.Value,
                            "media-color");
                }

                // The tray name is tried first as a print-ticket "input-tray" string; the
                // request-manager path below runs only when this yields empty text.
                this.TrayNameDisplayString =
                    this._dataModelManager.GetPrintTicketDisplayStringForValueEnum(
                        trayName,
                        "input-tray");
                // Empty print-ticket tray text triggers the same data-model lookup and
                // model-specific mapping used in the other branch.
                if (TrayNameDisplayString.Length == 0)
                {
                    // FROM_DATA_MODEL request, resolved through the source-tray feature exactly as
                    // in the data-model branch above.
                    StringData stringData = new StringData(
                            string.Empty,
                            StringRequest.FROM_DATA_MODEL,
                            false);
                    this._uiServices.GetStringRequestManager().UpdateDisplayString(
                            stringData,
                            new FeatureIdentifierClr(FeatureEnum.TRAY, FeatureEnum.SOURCE_TRAY),
                            trayName);
                    // Model name is fetched again here because this branch is independent of the
                    // first one.
                    string ModelName = this._dataModelManager.GetProductDataUtility().GetProductModelName();
                    if (ModelName == "Obrefen Enhanced Mode - Black & White" || ModelName == "Obrefen Enhanced Mode - Color")
                    {
                        // Bypass paper path on the two named models replaces the tray text with
                        // the IDS_BYPASS_TRAY resource.
                        if (paperPath == ValueEnum.PAPER_PATH_BYPASS)
                        {
                            TrayNameDisplayString =
                               this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_BYPASS_TRAY");
                        }
                        else
                        {
                            // Same mapping as in the data-model branch: "tray-1" to "tray-9"
                            // become localized labels and anything else is kept verbatim.
                            switch (stringData.DisplayString)
                            {
                                case "tray-1":
                                {
                                    TrayNameDisplayString =
                                        this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_1");
                                }

                                break;
                                case "tray-2":
                                {
                                    TrayNameDisplayString =
                                       this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_2");
                                }

                                break;
                                case "tray-3":
                                {
                                    TrayNameDisplayString =
                                        this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_3");
                                }

                                break;
                                case "tray-4":
                                {
                                    TrayNameDisplayString =
                                    this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_4");
                                }

                                break;
                                case "tray-5":
                                {
                                    TrayNameDisplayString =
                                        this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_5");
                                }

                                break;
                                case "tray-6":
                                {
                                    TrayNameDisplayString =
                                       this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_6");
                                }

                                break;
                                case "tray-7":
                                {
                                    TrayNameDisplayString =
                                       this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_7");
                                }

                                break;
                                case "tray-8":
                                {
                                    TrayNameDisplayString =
                                        this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_8");
                                }

                                break;
                                case "tray-9":
                                {
                                    TrayNameDisplayString =
                                        this._uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_TRAY_9");
                                }

                                break;
                                default:
                                {
                                    // Unrecognised identifiers keep the data-model text.
                                    TrayNameDisplayString = stringData.DisplayString;
                                }

                                break;
                            }
                        }
                    }
                    else
                    {
                        // Other models take the data-model tray text directly, with no bypass
                        // check.
                        TrayNameDisplayString = stringData.DisplayString;
                    }
                }
            }
        }

        /// <summary>
        /// Get the string for UNKNOWN.
        /// </summary>
        /// <returns>The resulting string.</returns>
        private string GetUnknownPaperSizeString()
        {
           // Loads with assertOnFailure true, so a missing IDS_UNKNOWN resource triggers a debug
           // assert and returns null.
           return this._uiServices.GetStringRequestManager().LoadString("IDS_UNKNOWN", true);
        }

        /// <summary>
        /// Update Display Strings
        /// </summary>
        /// <param name="size">
        /// Size.
        /// </param>
        /// <param name="type">
        /// Type.
        /// </param>
        /// <param name="color">
        /// Color.
        /// </param>
        /// <param name="tray">
        /// Tray.
        /// </param>
        public void UpdateDisplayStrings(string size, string type, string color, string tray)
        {
            // Replaces only the display text. Size, Type, Color and TrayName keep their original
            // values, so text and values can differ after this call.
            this.SizeDisplayString = size;
            this.TypeDisplayString = type;
            this.ColorDisplayString = color;
            this.TrayNameDisplayString = tray;
        }

        /// <summary>
        /// Returns Loaded Stock Name.
        /// </summary>
        /// <returns>
        /// The return string.
        /// </returns>
        public override string ToString()
        {
            // Tray text takes priority as the entry's name. For example, a Tray 2 entry with an A4
            // size shows the tray label, and the size is used only when the tray text is empty.
            if (this.TrayNameDisplayString.Length > 0)
            {
                return this.TrayNameDisplayString;
            }

            // Size text is the fallback when no tray text was produced.
            if (this.SizeDisplayString.Length > 0)
            {
                return this.SizeDisplayString;
            }

            // Something has gone really wrong if we hit this
            // so do the default behaviour.
            return base.ToString();
        }
    }
}
