namespace Obrefen.Printers.Extensions.Common.Data
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using CoreInterop;
    using Obrefen.Printers.Extensions.Common.Utility;
    using static ObbeNo.DataModelIdsClr;

    /// <summary>
    /// Contains the summary data for a mode/feature. 
    /// </summary>
    public class SummaryData
    {
        /// <summary>
        /// An Enum that controls the type of Summary that is displayed for a Selection 
        /// </summary>
        public enum SummaryPresentationType
        {
            /// <summary>
            /// An Enum that controls the type of Summary that is displayed for a Selection 
            /// </summary>
            STANDARD_SUMMARY,

            /// <summary>
            /// Summary Presentation Type for No summary
            /// </summary>
            NO_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Paper summary
            /// </summary>
            PAPER_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Advanced paper summary
            /// </summary>
            ADVANCED_PAPER_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Finishing summary
            /// </summary>
            FINISHING_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Advanced finishing summary
            /// </summary>
            ADVANCED_FINISHING_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Layout summary
            /// </summary>
            LAYOUT_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Covers summary
            /// </summary>
            COVERS_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Color by word summary
            /// </summary>
            COLOR_BY_WORDS_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Perfect binding cover summary
            /// </summary>
            PERFECT_BINDING_COVER_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Image shift summary
            /// </summary>
            IMAGE_SHIFT_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Color effects summary
            /// </summary>
            COLOR_EFFECTS_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Custom color summary
            /// </summary>
            CUSTOM_COLOR_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Multi staple summary
            /// </summary>
            MULTI_STAPLE_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Special pages summary
            /// </summary>
            SPECIAL_PAGES_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Special pages with media summary
            /// </summary>
            SPECIAL_PAGES_MEDIA_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Stock library summary
            /// </summary>
            STOCK_LIBRARY_SUMMARY,

            /// <summary>
            /// Summary presentaton type for Copies collation summary
            /// </summary>
            COPIES_COLLATION_SUMMARY,

            /// <summary>
            /// Summary presentaton type for Annotation summary
            /// </summary>
            ANNOTATION_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Color adjustments summary
            /// </summary>
            COLOR_ADJUSTMENTS_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Annotation list summary
            /// </summary>
            ANNOTATIONS_LIST_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Image adjustments summary
            /// </summary>
            IMAGE_ADJUSTMENTS_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Job notes summary
            /// </summary>
            JOB_NOTES_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Color by words job summary
            /// </summary>
            COLOR_BY_WORDS_JOB_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for No header summary
            /// </summary>
            NO_HEADER_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Spot colorant summary
            /// </summary>
            SPOT_COLORANT_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Color correction summary
            /// </summary>
            COLOR_CORRECTION_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for z fold half sheet summary
            /// </summary>
            Z_FOLD_HALF_SHEET_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for fax sender summary
            /// </summary>
            FAX_SENDER_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for fax cover sheet recipients list summary
            /// </summary>
            FAX_RECIPIENTS_LIST_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for fax cover sheet recipients list summary
            /// </summary>
            FAX_COVER_SHEET_RECIPIENTS_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for fax send time summary
            /// </summary>
            FAX_SEND_TIME_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for PB trim rotation summary
            /// </summary>
            PB_TRIM_ROTATION_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Presets summary
            /// </summary>
            PRESETS_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Pad Advanced finishing summary
            /// </summary>
            PAD_ADVANCED_FINISHING_SUMMARY,

            /// <summary>
            /// Summary Presentaton type for Trimmer Advanced finishing summary
            /// </summary>
            TRIMMER_ADVANCED_FINISHING_SUMMARY,

            /// <summary>
            /// Administration summary. This is used by device configuration/tools states.
            /// </summary>
            ADMINISTRATION_SUMMARY,

            /// <summary>
            /// Notification period summary
            /// </summary>
            JOB_NOTIFICATION_SUMMARY,

            /// <summary>
            /// Colorant Summary
            /// </summary>
            COLORANT_SUMMARY,

            /// <summary>
            /// Gray color correction summary
            /// </summary>
            GRAY_COLOR_CORRECTION_SUMMARY,

            /// <summary>
            /// Temp. CIE custom color summary
            /// </summary>
            CIE_CUSTOM_COLOR_SUMMARY,

            /// <summary>
            /// Tray Summary
            /// </summary>
            TRAY_SUMMARY,

            /// <summary>
            /// Job Offset Summary
            /// </summary> 
            JOB_OFFSET_SUMMARY,

            /// <summary>
            /// Value Summary
            /// </summary> 
            VALUE_SUMMARY,

            /// <summary>
            /// Device Status Summary
            /// </summary> 
            DEVICE_INFORMATION_SUMMARY,

            /// <summary>
            /// Scanned Images Summary
            /// </summary> 
            SCANNED_IMAGES_SUMMARY,

            /// <summary>
            /// For Lightness And Contrast Feature.
            /// </summary> 
            LIGHTNESS_CONTRAST_SUMMARY,

            /// <summary>
            /// Device Configration Summary
            /// </summary>
            DEVICE_CONFIG_SUMMARY,

            /// <summary>
            /// Queue Name Summary
            /// </summary>
            QUEUE_NAME_SUMMARY,

            /// <summary>
            /// Summary for Black And White Page Detection
            /// </summary>
            BLACK_AND_WHITE_SUMMARY,

            /// <summary>
            /// To display perfect binding Summary 
            /// </summary>
            PERFECT_BINDING_SUMMARY,

            /// <summary>
            /// For Black And White Sync
            /// </summary> 
            BLACK_AND_WHITE_SYNC_SUMMARY,

            /// <summary>
            /// For Hole Punch Skip Blank Pages
            /// </summary>
            SKIP_BLANK_PAGES_SUMMARY,

            /// <summary>
            /// Halftone Summary
            /// </summary>
            HALFTONE_SCREEN_SUMMARY,

            /// <summary>
            /// Image Enhancement Summary
            /// </summary>
            IMAGE_ENHANCEMENT_SUMMARY,

            /// <summary>
            ///  Intelligent Rotation Summary
            /// </summary>
            INTELIGENT_ROTATION_SUMMARY,

            /// <summary>
            ///  Toner Saver Summary
            /// </summary>
            TONER_SAVER_SUMMARY,

            /// <summary>
            ///  Gloss Level Summary
            /// </summary>
            GLOSS_LEVEL_SUMMARY,

            /// <summary>
            ///  Job Identification Summary
            /// </summary>
            JOB_IDENTIFICATION_SUMMARY,

            /// <summary>
            ///  Accounting Summary
            /// </summary>
            ACCOUNTING_SUMMARY,

            /// <summary>
            ///  Scan Workflow Summary
            /// </summary>
            SCAN_WORKFLOW_SUMMARY,

            /// <summary>
            ///  Auto Crop And Straighten Summary
            /// </summary>
            AUTO_CROP_STRAIGHTEN_SUMMARY,

            /// <summary>
            ///  File Preview Summary
            /// </summary>
            FILE_PREVIEW_SUMMARY,

            /// <summary>
            ///  Earth Smart Summary
            /// </summary>
            EARTH_SMART_SUMMARY,

            /// <summary>
            ///  Duplex Summary
            /// </summary>
            DUPLEX_SUMMARY,

            /// <summary>
            /// Job type summary
            /// </summary>
            JOB_TYPE_SUMMARY,

            /// <summary>
            ///  Remove Blank Pages
            /// </summary>
            REMOVE_BLANK_PAGES_SUMMARY,

            /// <summary>
            /// Scan Destination Summary
            /// </summary>
            SCAN_DESTINATION_SUMMARY,

            /// <summary>
            /// Scan Destination Summary
            /// </summary>
            ONE_TOUCH_SUMMARY,

            /// <summary>
            /// Scan Preview And Destination Summary
            /// </summary>
            SCAN_PREVIEW_AND_DESTINATION_SUMMARY,

            /// <summary>
            /// Manage Suggestion Summary
            /// </summary>
            MANAGE_SUGGESTIONS_SUMMARY,

            /// <summary>
            /// Scan filename Summary
            /// </summary>
            SCAN_FILENAME_SUMMARY,

            /// <summary>
            /// Custom Size Summary
            /// </summary>
            CUSTOM_PAPER_SIZE
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryData"/> class.
        /// </summary>
        public SummaryData()
        {
        }

        /// <summary>
        /// Gets or sets the list of summary items for this mode/feature.
        /// </summary>
        public List<SummaryItemData> SummaryItems { get; set; }

        /// <summary>
        /// Gets or sets the title for the summary.
        /// </summary>
        public StringData SummaryName { get; set; }

        /// <summary>
        /// Gets or sets the image used for the summary.
        /// </summary>
        public ImageData Image { get; set; }

        /// <summary>
        /// Gets or sets the presentation type for the summary. This sets the style of the summary.
        /// </summary>
        public SummaryPresentationType PresentationType { get; set; }

        /// <summary>
        /// Gets or sets the height index used for video layout to orient this summary with other summaries
        /// that may be adjacent in the layout.
        /// </summary>
        public int? HeightIndex { get; set; }

        /// <summary>
        /// Gets the id of the summary. This is different from the featureId because multiple features may use the same summary.
        /// There may also be multiple summaries associated with a single feature.
        /// </summary>
        public string SummaryId { get; private set; }

        /// <summary>
        /// Gets the summary item data in a given feature.
        /// </summary>
        /// <param name="feature">The feature that is looked for, having a feature primitive value</param>
        /// <returns>The class the represents a summary item in the summary window, with or withou a feature list</returns>
        public SummaryItemData GetSummaryItemDataForFeature(FeatureEnum feature)
        {
            // Walks the items in list order and returns the first whose leaf feature matches, so
            // when two lines share a feature the earlier one wins. SummaryItems must already be
            // set; it is null on a fresh instance, and then the foreach throws a
            // NullReferenceException.
            foreach (SummaryItemData summaryItemData in this.SummaryItems)
            {
                // Compares only the leaf of the feature identifier, so items whose features differ
                // higher up but share the same leaf feature count as a match here. An item whose
                // Feature was never read (left null) throws at this call.
                if (summaryItemData.Feature.GetLeafFeatureEnumClr() == feature)
                {
                    return summaryItemData;
                }
            }
            
            // Null means no line on this summary carries the feature; callers must check for it
            // before using the result.
            return null;
        }

        /// <summary>
        /// Given a summaryId, gets the XML from the Visualization element and turns it into a summary data object
        /// </summary>
        /// <param name="summaryId">The id of the summary</param>
        /// <param name="xOptionDefinitionsElement">The option definitions element from ui data</param>
        /// <param name="xSummaryDefinitionsElement">The summary definitions element from ui data</param>
        /// <returns>A new SummaryData object</returns>
        public static SummaryData CreateSummaryDataForSummaryId(string summaryId, XElement xOptionDefinitionsElement, XElement xSummaryDefinitionsElement)
        {
            // The id is set before any parsing, so even the placeholder branch below returns an
            // object that carries the id it was asked for.
            SummaryData summaryData = new SummaryData
            {
                SummaryId = summaryId
            };

            // The placeholder id skips the XML lookup entirely. It yields a fixed, non-localized
            // title, an empty but non-null item list, the standard style and height index 1, so
            // callers can always show something without an entry in the definitions.
            if (summaryId == "TBD")
            {
                // The string is used as is, with the base-string request and the flag set to
                // false, rather than being looked up by id.
                summaryData.SummaryName = new StringData("Not Implemented Yet", StringRequest.BASE_STRING, false);
                summaryData.SummaryItems = new List<SummaryItemData>();
                summaryData.PresentationType = SummaryPresentationType.STANDARD_SUMMARY;
                summaryData.HeightIndex = 1;
                return summaryData;
            }

            // Every failure from here on, such as a missing summary, a missing presentation
            // element or a height index that will not parse, is caught below and turns into a null
            // result. Callers must be ready for null, not for an exception.
            try
            {
                // First() throws when no summary element has this id, and that lands in the catch,
                // so an unknown id returns null. When several elements share the id, only the
                // first in document order is used. Descendants searches every depth, not only
                // direct children.
                XElement xThisSummaryElement = xSummaryDefinitionsElement.Descendants("summary").Where(summaryElement => (string)summaryElement.Attribute("id") == summaryId).First();

                summaryData.Image = DataUtility.ReadImageFromParent(xThisSummaryElement);
               
                // The height index is optional. Without the element the property stays null rather
                // than zero.
                XElement xHeightElement = xThisSummaryElement.Element("height-index");
                if (xHeightElement != null)
                {
                    // int.Parse uses the current culture and throws on blank or non-numeric text,
                    // which makes the whole summary come back null rather than leaving out just
                    // the height.
                    summaryData.HeightIndex = int.Parse(xHeightElement.Value);
                }

                // The presentation element is required: when it is absent, .Value on null throws
                // and the method returns null.
                string strPresentation = xThisSummaryElement.Element("presentation").Value;

                // Matching is exact and case-sensitive. Any unlisted string falls to the default
                // branch and leaves PresentationType at its default of STANDARD_SUMMARY, the first
                // enum member. A new enum member has no effect until a case is added here.
                switch (strPresentation)
                {
                    case "standard-summary":
                        summaryData.PresentationType = SummaryPresentationType.STANDARD_SUMMARY;
                        break;
                    case "no-summary":
                        summaryData.PresentationType = SummaryPresentationType.NO_SUMMARY;
                        break;
                    case "paper-summary":
                        summaryData.PresentationType = SummaryPresentationType.PAPER_SUMMARY;
                        break;
                    case "advanced-paper-summary":
                        summaryData.PresentationType = SummaryPresentationType.ADVANCED_PAPER_SUMMARY;
                        break;
                    case "covers-summary":
                        summaryData.PresentationType = SummaryPresentationType.COVERS_SUMMARY;
                        break;
                    case "special-pages-media-summary":
                        summaryData.PresentationType = SummaryPresentationType.SPECIAL_PAGES_MEDIA_SUMMARY;
                        break;
                    case "pb-covers-summary":
                        summaryData.PresentationType = SummaryPresentationType.PERFECT_BINDING_COVER_SUMMARY;
                        break;
                    case "finishing-summary":
                        summaryData.PresentationType = SummaryPresentationType.FINISHING_SUMMARY;
                        break;
                    case "layout-summary":
                        summaryData.PresentationType = SummaryPresentationType.LAYOUT_SUMMARY;
                        break;
                    case "color-by-words-summary":
                        summaryData.PresentationType = SummaryPresentationType.COLOR_BY_WORDS_SUMMARY;
                        break;
                    case "advanced-finishing-summary":
                        summaryData.PresentationType = SummaryPresentationType.ADVANCED_FINISHING_SUMMARY;
                        break;
                    case "pad-advanced-finishing-summary":
                        summaryData.PresentationType = SummaryPresentationType.PAD_ADVANCED_FINISHING_SUMMARY;
                        break;
                    case "trimmer-advanced-finishing-summary":
                        summaryData.PresentationType = SummaryPresentationType.TRIMMER_ADVANCED_FINISHING_SUMMARY;
                        break;
                    case "image-shift-summary":
                        summaryData.PresentationType = SummaryPresentationType.IMAGE_SHIFT_SUMMARY;
                        break;
                    case "custom-color-summary":
                        summaryData.PresentationType = SummaryPresentationType.CUSTOM_COLOR_SUMMARY;
                        break;
                    case "multi-staple-summary":
                        summaryData.PresentationType = SummaryPresentationType.MULTI_STAPLE_SUMMARY;
                        break;
                    case "copies-collation-summary":
                        summaryData.PresentationType = SummaryPresentationType.COPIES_COLLATION_SUMMARY;
                        break;
                    case "color-adjustments-summary":
                        summaryData.PresentationType = SummaryPresentationType.COLOR_ADJUSTMENTS_SUMMARY;
                        break;
                    case "cie-custom-color-summary":
                        summaryData.PresentationType = SummaryPresentationType.CIE_CUSTOM_COLOR_SUMMARY;
                        break;
                    case "annotations-list-summary":
                        summaryData.PresentationType = SummaryPresentationType.ANNOTATIONS_LIST_SUMMARY;
                        break;
                    case "color-correction-summary":
                        summaryData.PresentationType = SummaryPresentationType.COLOR_CORRECTION_SUMMARY;
                        break;
                    case "color-effects-summary":
                        summaryData.PresentationType = SummaryPresentationType.COLOR_EFFECTS_SUMMARY;
                        break;
                    // This XML value has no "-summary" suffix, unlike nearly every other case, so
                    // the data files must use exactly this form.
                    case "z-fold-half-sheet":
                        summaryData.PresentationType = SummaryPresentationType.Z_FOLD_HALF_SHEET_SUMMARY;
                        break;
                    case "image-adjustments-summary":
                        summaryData.PresentationType = SummaryPresentationType.IMAGE_ADJUSTMENTS_SUMMARY;
                        break;
                    case "special-pages-summary":
                        summaryData.PresentationType = SummaryPresentationType.SPECIAL_PAGES_SUMMARY;
                        break;
                    case "job-notes-summary":
                        summaryData.PresentationType = SummaryPresentationType.JOB_NOTES_SUMMARY;
                        break;
                    case "annotation-summary":
                        summaryData.PresentationType = SummaryPresentationType.ANNOTATION_SUMMARY;
                        break;
                    case "color-by-words-job-summary":
                        summaryData.PresentationType = SummaryPresentationType.COLOR_BY_WORDS_JOB_SUMMARY;
                        break;
                    case "no-header-summary":
                        summaryData.PresentationType = SummaryPresentationType.NO_HEADER_SUMMARY;
                        break;
                    case "spot-colorant-summary":
                        summaryData.PresentationType = SummaryPresentationType.SPOT_COLORANT_SUMMARY;
                        break;
                    case "fax-sender-summary":
                        summaryData.PresentationType = SummaryPresentationType.FAX_SENDER_SUMMARY;
                        break;
                    case "fax-send-time-summary":
                        summaryData.PresentationType = SummaryPresentationType.FAX_SEND_TIME_SUMMARY;
                        break;
                    // The XML name for this style differs from the enum name, so searching the
                    // data for "fax-recipients" will not find it.
                    case "recipient-list-summary":
                        summaryData.PresentationType = SummaryPresentationType.FAX_RECIPIENTS_LIST_SUMMARY;
                        break;
                    case "fax-cover-sheet-recipients-summary":
                        summaryData.PresentationType = SummaryPresentationType.FAX_COVER_SHEET_RECIPIENTS_SUMMARY;
                        break;
                    case "pb-trim-rotation-summary":
                        summaryData.PresentationType = SummaryPresentationType.PB_TRIM_ROTATION_SUMMARY;
                        break;
                    case "presets-summary":
                        summaryData.PresentationType = SummaryPresentationType.PRESETS_SUMMARY;
                        break;
                    case "administration-summary":
                        summaryData.PresentationType = SummaryPresentationType.ADMINISTRATION_SUMMARY;
                        break;
                    case "job-notification-summary":
                        summaryData.PresentationType = SummaryPresentationType.JOB_NOTIFICATION_SUMMARY;
                        break;
                    case "colorant-summary":
                        summaryData.PresentationType = SummaryPresentationType.COLORANT_SUMMARY;
                        break;
                    case "gray-color-correction-summary":
                        summaryData.PresentationType = SummaryPresentationType.GRAY_COLOR_CORRECTION_SUMMARY;
                        break;
                    case "tray-summary":
                        summaryData.PresentationType = SummaryPresentationType.TRAY_SUMMARY;
                        break;
                    case "job-offset-summary":
                        summaryData.PresentationType = SummaryPresentationType.JOB_OFFSET_SUMMARY;
                        break;
                    case "earth-smart-summary":
                        summaryData.PresentationType = SummaryPresentationType.EARTH_SMART_SUMMARY;
                        break;
                    // The XML value "status-summary" maps to DEVICE_INFORMATION_SUMMARY, and
                    // "preview-summary" below maps to FILE_PREVIEW_SUMMARY.
                    case "status-summary":
                        summaryData.PresentationType = SummaryPresentationType.DEVICE_INFORMATION_SUMMARY;
                        break;
                    case "preview-summary":
                        summaryData.PresentationType = SummaryPresentationType.FILE_PREVIEW_SUMMARY;
                        break;
                    case "scanned-images-summary":
                        summaryData.PresentationType = SummaryPresentationType.SCANNED_IMAGES_SUMMARY;
                        break;
                    case "scan-workflow-summary":
                        summaryData.PresentationType = SummaryPresentationType.SCAN_WORKFLOW_SUMMARY;
                        break;
                    case "auto-crop-straighten-summary":
                        summaryData.PresentationType = SummaryPresentationType.AUTO_CROP_STRAIGHTEN_SUMMARY;
                        break;
                    case "remove-blank-pages-summary":
                        summaryData.PresentationType = SummaryPresentationType.REMOVE_BLANK_PAGES_SUMMARY;
                        break;
                    case "lightness-contrast-summary":
                        summaryData.PresentationType = SummaryPresentationType.LIGHTNESS_CONTRAST_SUMMARY;
                        break;
                    case "queue-name-summary":
                        summaryData.PresentationType = SummaryPresentationType.QUEUE_NAME_SUMMARY;
                        break;
                    case "device-config-summary":
                        summaryData.PresentationType = SummaryPresentationType.DEVICE_CONFIG_SUMMARY;
                        break;
                    case "scan-destination-summary":
                        summaryData.PresentationType = SummaryPresentationType.SCAN_DESTINATION_SUMMARY;
                        break;
                    case "scan-preview-and-destination-summary":
                        summaryData.PresentationType = SummaryPresentationType.SCAN_PREVIEW_AND_DESTINATION_SUMMARY;
                        break;
                    case "black-and-white-summary":
                        summaryData.PresentationType = SummaryPresentationType.BLACK_AND_WHITE_SUMMARY;
                        break;
                    case "manage-suggestions-summary":
                        summaryData.PresentationType = SummaryPresentationType.MANAGE_SUGGESTIONS_SUMMARY;
                        break;
                    case "scan-filename-summary":
                        summaryData.PresentationType = SummaryPresentationType.SCAN_FILENAME_SUMMARY;
                        break;
                    case "custom-size-summary":
                        summaryData.PresentationType = SummaryPresentationType.CUSTOM_PAPER_SIZE;
                        break;
                    case "perfect-binding-summary":
                        summaryData.PresentationType = SummaryPresentationType.PERFECT_BINDING_SUMMARY;
                        break;
                    case "black-and-white-sync-summary":
                        summaryData.PresentationType = SummaryPresentationType.BLACK_AND_WHITE_SYNC_SUMMARY;
                        break;
                    case "skip-blank-pages-summary":
                        summaryData.PresentationType = SummaryPresentationType.SKIP_BLANK_PAGES_SUMMARY;
                        break;
                    case "image-enhancement-summary":
                        summaryData.PresentationType = SummaryPresentationType.IMAGE_ENHANCEMENT_SUMMARY;
                        break;
                    case "halftone-screen-summary":
                        summaryData.PresentationType = SummaryPresentationType.HALFTONE_SCREEN_SUMMARY;
                        break;
                    case "intelligent-rotation-summary":
                        summaryData.PresentationType = SummaryPresentationType.INTELIGENT_ROTATION_SUMMARY;
                        break;
                    case "toner-saver-summary":
                        summaryData.PresentationType = SummaryPresentationType.TONER_SAVER_SUMMARY;
                        break;
                    case "gloss-level-summary":
                        summaryData.PresentationType = SummaryPresentationType.GLOSS_LEVEL_SUMMARY;
                        break;
                    case "job-identification-summary":
                        summaryData.PresentationType = SummaryPresentationType.JOB_IDENTIFICATION_SUMMARY;
                        break;
                    case "accounting-summary":
                        summaryData.PresentationType = SummaryPresentationType.ACCOUNTING_SUMMARY;
                        break;
                    case "duplex-summary":
                        summaryData.PresentationType = SummaryPresentationType.DUPLEX_SUMMARY;
                        break;
                    case "job-type-summary":
                        summaryData.PresentationType = SummaryPresentationType.JOB_TYPE_SUMMARY;
                        break;
                    case "one-touch-summary":
                        summaryData.PresentationType = SummaryPresentationType.ONE_TOUCH_SUMMARY;
                        break;
                    default:
                        break;
                }

                // This check uses the type resolved above, so it has to stay after the switch.
                // These two styles are shown without a heading.
                if (summaryData.PresentationType == SummaryPresentationType.COLOR_BY_WORDS_SUMMARY || summaryData.PresentationType == SummaryPresentationType.NO_HEADER_SUMMARY)
                {
                    // we don't show a title on this summary
                    summaryData.SummaryName = null;
                }
                else
                {
                    // Every other style takes its title from the summary element itself, using the
                    // same reader the item lines use for their labels.
                    summaryData.SummaryName = DataUtility.ReadFeatureNameFromParentElement(xThisSummaryElement);
                }

                // A new list is made here so that a summary with no lines still ends up with an
                // empty list rather than null.
                summaryData.SummaryItems = new List<SummaryItemData>();

                // Descendants finds line elements at any depth, including those nested inside
                // other lines, and each of them becomes a top-level item in document order.
                IEnumerable<XElement> xSummaryLines = xThisSummaryElement.Descendants("line");
                foreach (XElement xSummaryLine in xSummaryLines)
                {
                    // CreateSummaryItem traps its own exceptions and may return null, so this list
                    // can hold null entries when a line fails to parse. Those entries then make
                    // GetSummaryItemDataForFeature throw.
                    SummaryItemData summaryItemData = CreateSummaryItem(xSummaryLine, xOptionDefinitionsElement);
                    summaryData.SummaryItems.Add(summaryItemData);
                }
            }
            catch (System.Exception e)
            {
                // The message is kept in a local variable only so it can be inspected while
                // debugging; nothing is logged or asserted.
                string sDebug = e.Message;
                return null;
            }

            return summaryData;
        }

        /// <summary>
        /// Reads the color data for a reference in the data file.
        /// </summary>
        /// <param name="xSummaryElement">The parent element containing a reference to a color</param>
        /// <param name="colorType">The color type that we need to read.</param>
        /// <returns>The color string</returns>
        private static string ReadColorDataFromParent(XElement xSummaryElement, string colorType)
        {
            // The try/catch covers only Element, which never throws for an ordinary name. An empty
            // or null name would throw, and that case ends in a null return.
            try
            {
                XElement xColorTypeElement = xSummaryElement.Element(colorType);

                if (xColorTypeElement != null)
                {
                    // Returns the element's text, including all nested text, exactly as written in
                    // the file.
                    return xColorTypeElement.Value;
                }
            }
            catch
            {
            }

            // Null covers both a missing element and a failed lookup, so callers cannot tell the
            // two apart.
            return null;
        }

        /// <summary>
        /// Initializes this object based on an element in the XDocument that matches with an IICA selection.
        /// </summary>
        /// <param name="xDataElement">The element that corresponds to a particular IICA selection</param>
        /// <param name="xOptionDefinitionsElement">The option definitions element from ui data</param>
        /// <param name="xSummaryDefinitionsElement">The summary definitions element from ui data</param>
        /// <returns>A new SummaryData object</returns>
        internal static SummaryData InitializeFromParentElement(XElement xDataElement, XElement xOptionDefinitionsElement, XElement xSummaryDefinitionsElement)
        {
            // This empty instance is returned only when reading the reference throws. It has no id
            // and null items, unlike the null that CreateSummaryDataForSummaryId returns for an
            // unknown id.
            SummaryData summaryData = new SummaryData();
            try
            {
                // Only the first direct child named summary is read; any further summary children
                // are ignored.
                XElement xSummaryElement = xDataElement.Element("summary");
                // When the element is missing, accessing its attribute throws and the debug assert
                // below fires. When the element exists but has no id attribute, the cast gives a
                // null id; First() then finds no match and the result is null, with no assert.
                string summaryId = (string)xSummaryElement.Attribute("id");

                // Failures inside this call are trapped there and come back as null, so they never
                // reach the catch below.
                return CreateSummaryDataForSummaryId(summaryId, xOptionDefinitionsElement, xSummaryDefinitionsElement);
            }
            catch (System.Exception e)
            {
                // The assert reports the fault only in debug builds; release builds quietly fall
                // through to the empty instance.
                ObrefenDebug.Assert(false, "Error - Exception thrown in InitializeFromParentElement: " + e.Message);
            }

            return summaryData;
        }

        /// <summary>
        /// Creates a summary item from a summary element.
        /// </summary>
        /// <param name="summaryItemElement">The parent element we will read to get our data.</param>
        /// <param name="xOptionDefinitionsElement">The option definitions element from ui data</param>
        /// <returns>A new summary item</returns>
        public static SummaryItemData CreateSummaryItem(XElement summaryItemElement, XElement xOptionDefinitionsElement)
        {
            // This stays null if anything below throws, so callers can receive null for a bad
            // line.
            SummaryItemData summaryItemData = null;

            try
            {
                // SELECTED_OPTION is the fallback both when the type attribute is missing and when
                // its value matches no case below.
                SummaryItemData.SummaryItemType type = SummaryItemData.SummaryItemType.SELECTED_OPTION;
           
                XAttribute typeAttribute = summaryItemElement.Attribute("type");
                // A missing type is asserted in debug builds but still tolerated, and the line is
                // then parsed as a selected-option item.
                ObrefenDebug.Assert(typeAttribute != null, "Missing type attribute in UIData, element: " + summaryItemElement.ToString());
                if (typeAttribute != null)
                {
                    // Values are matched exactly and case-sensitively; an unknown spelling
                    // silently becomes SELECTED_OPTION. A new SummaryItemType member needs a case
                    // here before the data can select it.
                    switch (typeAttribute.Value)
                    {
                        case "toggle":
                            type = SummaryItemData.SummaryItemType.TOGGLE;
                            break;
                        case "dfa-finishing":
                            type = SummaryItemData.SummaryItemType.DFA_FINISHING;
                            break;
                        case "coating-type":
                            type = SummaryItemData.SummaryItemType.COATING_TYPE;
                            break;
                        case "media-weight":
                            type = SummaryItemData.SummaryItemType.MEDIA_WEIGHT;
                            break;
                        case "media-by-name":
                            type = SummaryItemData.SummaryItemType.MEDIA_BY_NAME;
                            break;
                        case "inserter-tray":
                            type = SummaryItemData.SummaryItemType.INSERTER_TRAY;
                            break;
                        case "group":
                            type = SummaryItemData.SummaryItemType.GROUP;
                            break;
                        case "string":
                            type = SummaryItemData.SummaryItemType.STRING;
                            break;
                        case "integer":
                            type = SummaryItemData.SummaryItemType.INTEGER;
                            break;
                        case "dimension":
                            type = SummaryItemData.SummaryItemType.DIMENSION;
                            break;
                        case "image-shift":
                            type = SummaryItemData.SummaryItemType.IMAGE_SHIFT;
                            break;
                        case "inserts":
                            type = SummaryItemData.SummaryItemType.INSERTS;
                            break;
                        case "front-cover":
                            type = SummaryItemData.SummaryItemType.FRONT_COVER;
                            break;
                        case "back-cover":
                            type = SummaryItemData.SummaryItemType.BACK_COVER;
                            break;
                        case "cover":
                            type = SummaryItemData.SummaryItemType.COVER;
                            break;
                        case "exceptions":
                            type = SummaryItemData.SummaryItemType.EXCEPTIONS;
                            break;
                        case "annotations":
                            type = SummaryItemData.SummaryItemType.ANNOTATIONS;
                            break;
                        case "boolean":
                            type = SummaryItemData.SummaryItemType.BOOLEAN;
                            break;
                        case "collection":
                            type = SummaryItemData.SummaryItemType.COLLECTION;
                            break;
                        case "host-name-and-port":
                            type = SummaryItemData.SummaryItemType.HOST_NAME_AND_PORT;
                            break;
                        case "device-model":
                            type = SummaryItemData.SummaryItemType.DEVICE_MODEL;
                            break;
                        case "presets":
                            type = SummaryItemData.SummaryItemType.PRESETS;
                            break;
                        case "passcode":
                            type = SummaryItemData.SummaryItemType.PASSCODE;
                            break;
                        case "save-context":
                            type = SummaryItemData.SummaryItemType.SAVE_CONTEXT;
                            break;
                        case "feature-and-value":
                            type = SummaryItemData.SummaryItemType.FEATURE_AND_VALUE;
                            break;
                        case "paper-attribute":
                            type = SummaryItemData.SummaryItemType.PAPER_ATTRIBUTE;
                            break;
                        case "non-job-paper-attribute":
                            type = SummaryItemData.SummaryItemType.NON_JOB_PAPER_ATTRIBUTE;
                            break;
                        case "non-default-value":
                            type = SummaryItemData.SummaryItemType.NON_DEFAULT_VALUE;
                            break;
                        case "specified-feature-and-value":
                            type = SummaryItemData.SummaryItemType.SPECIFIED_FEATURE_AND_VALUE;
                            break;
                        case "special-page-value":
                            type = SummaryItemData.SummaryItemType.SPECIAL_PAGE_VALUE;
                            break;
                        case "paper-tray":
                            type = SummaryItemData.SummaryItemType.PAPER_TRAY;
                            break;
                        case "feature-name":
                            type = SummaryItemData.SummaryItemType.FEATURE_NAME;
                            break;
                        case "scan-filename":
                            type = SummaryItemData.SummaryItemType.SCAN_FILENAME;
                            break;
                        case "custom-color":
                            type = SummaryItemData.SummaryItemType.CUSTOM_COLOR;
                            break;
                        case "auto-select":
                            type = SummaryItemData.SummaryItemType.AUTO_SELECT;
                            break;
                        default:
                            break;
                    }
                }

                // The type is checked first, so a group is always built as a group, even when it
                // has an options child.
                if (type == SummaryItemData.SummaryItemType.GROUP)
                {
                    summaryItemData = SummaryItemGroupData.CreateFromSummaryItemElement(summaryItemElement, type, xOptionDefinitionsElement);
                }
                else if (summaryItemElement.Element("options") == null)
                {
                    summaryItemData = SummaryItemData.CreateFromParentElement(summaryItemElement, type);
                }
                else
                {
                    summaryItemData = SummaryItemWithOptionsData.CreateFromSummaryItemElement(summaryItemElement, type, xOptionDefinitionsElement);
                }
            }
            catch (System.Exception e)
            {
                // A debug-only assert; in release builds the line silently yields null.
                ObrefenDebug.Assert(false, "Error - Exception thrown in CreateSummaryItem: " + e.Message);
            }

            return summaryItemData;
        }
    }
}
