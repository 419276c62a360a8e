/*
 * Translates IPP attribute names, given as lowercase hyphenated strings, into members of the
 * nested AttributeNames enum, so later code can switch on a number instead of comparing strings.
 * The enum is the shared vocabulary. ConvertAttrNameToEnumVal is the single entry point that fills
 * it, one switch case per recognised name. Any name without a case is passed to Logging.Log3 and
 * comes back as ATTR_NOT_SPECIFIED. Supporting a new attribute therefore takes two edits: a new
 * enum member and a matching case.
 */
using System;

using Obrefen.Printers.Extensions.Common.Utility;

/////  Attribute names per IPP RFC

namespace Obrefen.Printers.Extensions.Common.Ipp
{
    /// <summary>
    /// Has no fields or instance members, so nothing is shared between calls; callers write the
    /// nested enum as IppAttributeNames.AttributeNames and call the converter statically.
    /// </summary>
    public class IppAttributeNames
    {
        /// <summary>
        /// Only the first two members have explicit values; every later member is the previous one
        /// plus one, so inserting or removing a member anywhere but the end renumbers all members
        /// after it, which matters wherever these numbers are stored or compared as integers.
        /// </summary>
        public enum AttributeNames
        {
            /// <summary>
            /// Zero makes this the value of default(AttributeNames) and of any uninitialised field
            /// of this type; no string in the converter maps here, so it always means the name was
            /// not recognised, a null name included.
            /// </summary>
            ATTR_NOT_SPECIFIED = 0,
            /// <summary>
            /// This member and the next carry an ATTR_ prefix that the others lack, so the rule
            /// "uppercase the name and replace hyphens with underscores" does not yield every
            /// member name and cannot stand in for the switch.
            /// </summary>
            ATTR_JOB_PRIORITY_DEFAULT = 1,
            /// <summary>
            /// Implicit numbering in action: this member is 2, JOB_HOLD_UNTIL_DEFAULT is 3,
            /// JOB_HOLD_UNTIL_SUPPORTED is 4, and so on down the list.
            /// </summary>
            ATTR_JOB_PRIORITY_SUPPORTED,
            JOB_HOLD_UNTIL_DEFAULT,
            JOB_HOLD_UNTIL_SUPPORTED,
            JOB_SHEETS_DEFAULT,
            JOB_SHEETS_SUPPORTED,
            MULTIPLE_DOCUMENT_HANDLING_DEFAULT,
            MULTIPLE_DOCUMENT_HANDLING_SUPPORTED,
            /// <summary>
            /// Separate from the plain COPIES member near the end of the enum; "copies-default" and
            /// "copies" resolve to different values and must not be treated as one.
            /// </summary>
            COPIES_DEFAULT,
            COPIES_SUPPORTED,
            FINISHINGS_DEFAULT,
            FINISHINGS_SUPPORTED,
            PAGE_RANGES_SUPPORTED,
            SIDES_DEFAULT,
            SIDES_SUPPORTED,
            ORIENTATION_REQUESTED_DEFAULT,
            ORIENTATION_REQUESTED_SUPPORTED,
            /// <summary>
            /// The default, ready and supported media names get three distinct members, so code
            /// that wants every media list has to check all three.
            /// </summary>
            MEDIA_DEFAULT,
            MEDIA_READY,
            MEDIA_SUPPORTED,
            PRINTER_RESOLUTION_DEFAULT,
            PRINTER_RESOLUTION_SUPPORTED,
            PRINT_QUALITY_DEFAULT,
            PRINT_QUALITY_SUPPORTED,
            JOB_CREATION_ATTRIBUTES_SUPPORTED,
            PRINTER_URI_SUPPORTED,
            URI_SECURITY_SUPPORTED,
            /// <summary>
            /// Descriptive printer identity names follow; each is its own member, and
            /// "printer-more-info" and "printer-more-info-manufacturer" are not related by the
            /// lookup even though one name starts with the other.
            /// </summary>
            PRINTER_NAME,
            PRINTER_LOCATION,
            PRINTER_INFO,
            PRINTER_MORE_INFO,
            PRINTER_MAKE_AND_MODEL,
            PRINTER_MORE_INFO_MANUFACTURER,
            /// <summary>
            /// State, reasons and message are separate members, so a caller tracking printer status
            /// must handle each one it cares about.
            /// </summary>
            PRINTER_STATE,
            PRINTER_STATE_REASONS,
            PRINTER_STATE_MESSAGE,
            OPERATIONS_SUPPORTED,
            CHARSET_CONFIGURED,
            CHARSET_SUPPORTED,
            NATURAL_LANGUAGE_CONFIGURED,
            GENERATED_NATURAL_LANGUAGE_SUPPORTED,
            DOCUMENT_FORMAT_DEFAULT,
            DOCUMENT_FORMAT_SUPPORTED,
            PRINTER_IS_ACCEPTING_JOBS,
            QUEUED_JOB_COUNT,
            COLOR_SUPPORTED,
            PDL_OVERRIDE_SUPPORTED,
            PRINTER_UP_TIME,
            PRINTER_CURRENT_TIME,
            /// <summary>
            /// Differs from MULTIPLE_OPERATION_TIME_OUT_ACTION further down; the two names share a
            /// prefix but the converter compares whole strings, so neither is mistaken for the
            /// other.
            /// </summary>
            MULTIPLE_OPERATION_TIME_OUT,
            COMPRESSION_SUPPORTED,
            JOB_K_OCTETS_SUPPORTED,
            JPEG_K_OCTETS_SUPPORTED,
            PDF_K_OCTETS_SUPPORTED,
            IPP_VERSIONS_SUPPORTED,
            PAGES_PER_MINUTE,
            PAGES_PER_MINUTE_COLOR,
            MULTIPLE_DOCUMENT_JOBS_SUPPORTED,
            URI_AUTHENTICATION_SUPPORTED,
            OUTPUT_BIN_SUPPORTED,
            OUTPUT_BIN_DEFAULT,            
            /// <summary>
            /// From here several members name values that sit inside collection attributes, such as
            /// media-size with x-dimension and y-dimension; the lookup is flat, so a member name
            /// resolves to the same value whichever collection it appears in.
            /// </summary>
            MEDIA_COL_READY,
            MEDIA_SIZE,
            /// <summary>
            /// Used for both the media-size width member and any other collection member that is
            /// literally named "x-dimension"; the lookup has no context to tell them apart.
            /// </summary>
            X_DIMENSION,
            Y_DIMENSION,
            MEDIA_SOURCE_PROPERTIES,            
            MEDIA_SOURCE_FEED_DIRECTION,            
            MEDIA_SOURCE_FEED_ORIENTATION,
            /// <summary>
            /// Separate from MEDIA_SOURCE_SUPPORTED and MEDIA_SOURCE_PROPERTIES; the three strings
            /// differ and each gets its own value.
            /// </summary>
            MEDIA_SOURCE,
            MEDIA_TYPE,
            MEDIA_COLOR,
            MEDIA_LEFT_MARGIN,
            MEDIA_RIGHT_MARGIN,
            MEDIA_TOP_MARGIN,
            MEDIA_BOTTOM_MARGIN,
            MEDIA_COL_SUPPORTED,
            MEDIA_COL_DEFAULT,
            MEDIA_SIZE_SUPPORTED,
            OUTPUT_MODE_DEFAULT,
            OUTPUT_MODE_SUPPORTED,
            PRINT_COLOR_MODE_DEFAULT,
            PRINT_COLOR_MODE_SUPPORTED,
            JOB_PASSWORD_SUPPORTED,
            JOB_PASSWORD_ENCRYPTION_SUPPORTED,
            DOCUMENT_FORMAT_PREFERRED,
            JPEG_X_DIMENSION_SUPPORTED,
            JPEG_Y_DIMENSION_SUPPORTED,
            LANDSCAPE_ORIENTATION_REQUESTED_PREFERRED,
            /// <summary>
            /// The marker names form a group of parallel lists, but each list still maps to its own
            /// member, and nothing here ties the groups together.
            /// </summary>
            MARKER_COLORS,
            MARKER_HIGH_LEVELS,
            MARKER_LEVELS,
            MARKER_LOW_LEVELS,
            MARKER_NAMES,
            MARKER_TYPES,
            MEDIA_BOTTOM_MARGIN_SUPPORTED,
            MEDIA_LEFT_MARGIN_SUPPORTED,
            MEDIA_RIGHT_MARGIN_SUPPORTED,
            MEDIA_SOURCE_SUPPORTED,
            MEDIA_TOP_MARGIN_SUPPORTED,
	        MEDIA_TYPE_SUPPORTED,
            PDF_VERSIONS_SUPPORTED,
            PRINTER_ICONS,
            PRINTER_SUPPLY_INFO_URI,
            PRINTER_UUID,
            URF_SUPPORTED,
            /// <summary>
            /// Alert and alert description are separate members; code that pairs them must do so
            /// itself.
            /// </summary>
            PRINTER_ALERT,
            PRINTER_ALERT_DESCRIPTION,
            PRINTER_DEVICE_ID,
            OVERRIDES_SUPPORTED,
            /// <summary>
            /// Not the same as PRINTER_STATE_CHANGE_DATE_TIME below; the two names differ only in
            /// "date-" and map to different values.
            /// </summary>
            PRINTER_STATE_CHANGE_TIME,
	        WHICH_JOBS_SUPPORTED,
            PRINTER_DNS_SD_NAME,
            PRINTER_KIND,
            PRINTER_FIRMWARE_NAME,
            PRINTER_FIRMWARE_STRING_VERSION,
            PRINTER_FIRMWARE_VERSION,
            PRINTER_GEO_LOCATION,
	        IDENTIFY_ACTIONS_SUPPORTED,
            IDENTIFY_ACTIONS_DEFAULT,
	        IPP_FEATURES_SUPPORTED,
	        PRINT_SCALING_DEFAULT,
            PRINT_SCALING_SUPPORTED,
            PRINT_CONTENT_OPTIMIZE_DEFAULT,
            PRINT_CONTENT_OPTIMIZE_SUPPORTED,
            PRINTER_MANDATORY_JOB_ATTRIBUTES,
            JOB_ACCOUNT_ID_DEFAULT,
            JOB_ACCOUNT_ID_SUPPORTED,
            JOB_ACCOUNTING_USER_ID_DEFAULT,
            JOB_ACCOUNTING_USER_ID_SUPPORTED,
            PRINTER_CHARGE_INFO,
            PRINTER_CHARGE_INFO_URI,
            PRINTER_INPUT_TRAY,
            PRINTER_OUTPUT_TRAY,
            MULTIPLE_OPERATION_TIME_OUT_ACTION,
            PRINTER_CONFIG_CHANGE_DATE_TIME,
            PRINTER_CONFIG_CHANGE_TIME,
            PRINTER_STATE_CHANGE_DATE_TIME,
            PRINTER_ORGANIZATION,
            PRINTER_ORGANIZATIONAL_UNIT,
            PRINTER_GET_ATTRIBUTES_SUPPORTED,
            AUTH_INFO_REQUIRED,
            JOB_AUTHORIZATION_URI_SUPPORTED,
            PRINTER_FINISHER,
	        PRINTER_FINISHER_DESCRIPTION,
            FINISHINGS_COL_SUPPORTED,
            JPEG_FEATURES_SUPPORTED,
            JOB_PASSWORD_LENGTH_SUPPORTED,
            JOB_PASSWORD_REPERTOIRE_SUPPORTED,
            JOB_PASSWORD_REPERTOIRE_CONFIGURED,
            MEDIA_TYPE_DEFAULT,
            /// <summary>
            /// The job-template name itself, as opposed to its -default and -supported printer
            /// counterparts; it is the last printer-side member before the job-object group.
            /// </summary>
            COPIES,

            //// Job Attibutes
            JOB_ID,
            /// <summary>
            /// These members are numbered on from COPIES, so adding a printer attribute above the
            /// job group also shifts every job-attribute value by one.
            /// </summary>
            JOB_STATE,
            JOB_STATE_REASONS,
            JOB_NAME,
            JOB_ORIGINATING_USER_NAME,
            DATE_TIME_AT_CREATION,
            /// <summary>
            /// Last member; appending new names after this one is the only change that leaves all
            /// existing numeric values as they are.
            /// </summary>
            DATE_TIME_AT_COMPLETED,
        }

        /// <summary>
        /// Gets its result by an exact string comparison: the case and every hyphen must match.
        /// "Printer-State" or "printer_state" falls through to the default branch, and a null
        /// argument matches no case label and goes there too, returning ATTR_NOT_SPECIFIED instead
        /// of throwing.
        /// </summary>
        public static AttributeNames ConvertAttrNameToEnumVal(string sEnum)
        {
            // Each case returns at once, so there is no fall-through; C# rejects duplicate case
            // labels, which keeps every name mapped to exactly one member.
            switch(sEnum)
            {
                // Worked example: "job-priority-default" returns ATTR_JOB_PRIORITY_DEFAULT,
                // numeric value 1, while "job-priority-default " with a trailing space matches
                // nothing and returns 0.
                case "job-priority-default":
                    return AttributeNames.ATTR_JOB_PRIORITY_DEFAULT;

                case "job-priority-supported":
                    return AttributeNames.ATTR_JOB_PRIORITY_SUPPORTED;

                case "job-hold-until-default":
                    return AttributeNames.JOB_HOLD_UNTIL_DEFAULT;

                case "job-hold-until-supported":
                    return AttributeNames.JOB_HOLD_UNTIL_SUPPORTED;

                case "job-sheets-default":
                    return AttributeNames.JOB_SHEETS_DEFAULT;

                case "job-sheets-supported":
                    return AttributeNames.JOB_SHEETS_SUPPORTED;

                case "multiple-document-handling-default":
                    return AttributeNames.MULTIPLE_DOCUMENT_HANDLING_DEFAULT;
                
                case "multiple-document-handling-supported":
                    return AttributeNames.MULTIPLE_DOCUMENT_HANDLING_SUPPORTED;

                // Maps to COPIES_DEFAULT; the bare name "copies" has its own case near the end and
                // returns a different member.
                case "copies-default":
                    return AttributeNames.COPIES_DEFAULT;

                case "copies-supported":
                    return AttributeNames.COPIES_SUPPORTED;

                case "finishings-default":
                    return AttributeNames.FINISHINGS_DEFAULT;

                case "finishings-supported":
                    return AttributeNames.FINISHINGS_SUPPORTED;

                case "page-ranges-supported":
                    return AttributeNames.PAGE_RANGES_SUPPORTED;

                case "sides-default":
                    return AttributeNames.SIDES_DEFAULT;

                case "sides-supported":
                    return AttributeNames.SIDES_SUPPORTED;

                case "orientation-requested-default":
                    return AttributeNames.ORIENTATION_REQUESTED_DEFAULT;

                case "orientation-requested-supported":
                    return AttributeNames.ORIENTATION_REQUESTED_SUPPORTED;

                // "media-default", "media-ready" and "media-supported" each map to a different
                // member; any other "media-..." name must have its own case to be recognised.
                case "media-default":
                    return AttributeNames.MEDIA_DEFAULT;

                case "media-ready":
                    return AttributeNames.MEDIA_READY;

                case "media-supported":
                    return AttributeNames.MEDIA_SUPPORTED;
                
                case "printer-resolution-default":
                    return AttributeNames.PRINTER_RESOLUTION_DEFAULT;
                
                case "printer-resolution-supported":
                    return AttributeNames.PRINTER_RESOLUTION_SUPPORTED;

                case "print-quality-default":
                    return AttributeNames.PRINT_QUALITY_DEFAULT;

                case "print-quality-supported":
                    return AttributeNames.PRINT_QUALITY_SUPPORTED;

                case "job-creation-attributes-supported":
                    return AttributeNames.JOB_CREATION_ATTRIBUTES_SUPPORTED;

                case "printer-uri-supported":
                    return AttributeNames.PRINTER_URI_SUPPORTED;

                case "uri-security-supported":
                    return AttributeNames.URI_SECURITY_SUPPORTED;

                // The identity names below resolve one to one, so a printer that reports both
                // "printer-info" and "printer-name" yields two distinct values.
                case "printer-name":
                    return AttributeNames.PRINTER_NAME;

                case "printer-location":
                    return AttributeNames.PRINTER_LOCATION;
                
                case "printer-info":
                    return AttributeNames.PRINTER_INFO;
                
                case "printer-more-info":
                    return AttributeNames.PRINTER_MORE_INFO;
                
                case "printer-make-and-model":
                    return AttributeNames.PRINTER_MAKE_AND_MODEL;
                
                case "printer-more-info-manufacturer":
                    return AttributeNames.PRINTER_MORE_INFO_MANUFACTURER;

                // "printer-state" returns PRINTER_STATE only; "printer-state-reasons" and
                // "printer-state-message" are matched whole by their own cases, not by prefix.
                case "printer-state":
                    return AttributeNames.PRINTER_STATE;

                case "printer-state-reasons":
                    return AttributeNames.PRINTER_STATE_REASONS;

                case "printer-state-message":
                    return AttributeNames.PRINTER_STATE_MESSAGE;
                
                case "operations-supported":
                    return AttributeNames.OPERATIONS_SUPPORTED;
                
                case "charset-configured":
                    return AttributeNames.CHARSET_CONFIGURED;

                case "charset-supported":
                    return AttributeNames.CHARSET_SUPPORTED;

                case "natural-language-configured":
                    return AttributeNames.NATURAL_LANGUAGE_CONFIGURED;

                case "generated-natural-language-supported":
                    return AttributeNames.GENERATED_NATURAL_LANGUAGE_SUPPORTED;
                
                case "document-format-default":
                    return AttributeNames.DOCUMENT_FORMAT_DEFAULT;

                case "document-format-supported":
                    return AttributeNames.DOCUMENT_FORMAT_SUPPORTED;

                case "printer-is-accepting-jobs":
                    return AttributeNames.PRINTER_IS_ACCEPTING_JOBS;

                case "queued-job-count":
                    return AttributeNames.QUEUED_JOB_COUNT;

                case "color-supported":
                    return AttributeNames.COLOR_SUPPORTED;

                case "pdl-override-supported":
                    return AttributeNames.PDL_OVERRIDE_SUPPORTED;

                case "printer-up-time":
                    return AttributeNames.PRINTER_UP_TIME;

                case "printer-current-time":
                    return AttributeNames.PRINTER_CURRENT_TIME;

                // Whole-string matching keeps this case apart from
                // "multiple-operation-time-out-action", which has its own case later on.
                case "multiple-operation-time-out":
                    return AttributeNames.MULTIPLE_OPERATION_TIME_OUT;

                case "compression-supported":
                    return AttributeNames.COMPRESSION_SUPPORTED;

                case "job-k-octets-supported":
                    return AttributeNames.JOB_K_OCTETS_SUPPORTED;

                case "jpeg-k-octets-supported":
                    return AttributeNames.JPEG_K_OCTETS_SUPPORTED;

                case "pdf-k-octets-supported":
                    return AttributeNames.PDF_K_OCTETS_SUPPORTED;

                case "ipp-versions-supported":
                    return AttributeNames.IPP_VERSIONS_SUPPORTED;

                case "pages-per-minute":
                    return AttributeNames.PAGES_PER_MINUTE;

                case "pages-per-minute-color":
                    return AttributeNames.PAGES_PER_MINUTE_COLOR;

                case "multiple-document-jobs-supported":
                    return AttributeNames.MULTIPLE_DOCUMENT_JOBS_SUPPORTED;

                case "uri-authentication-supported":
                    return AttributeNames.URI_AUTHENTICATION_SUPPORTED;

                case "output-bin-supported":
                    return AttributeNames.OUTPUT_BIN_SUPPORTED;

                case "output-bin-default":
                    return AttributeNames.OUTPUT_BIN_DEFAULT;
                
                case "media-col-ready":
                    return AttributeNames.MEDIA_COL_READY;

                // The collection member name "media-size" returns MEDIA_SIZE;
                // "media-size-supported" is a different string and returns MEDIA_SIZE_SUPPORTED.
                case "media-size":
                    return AttributeNames.MEDIA_SIZE;

                // The dimension members resolve the same way wherever they are nested, since this
                // method sees only the bare name.
                case "x-dimension":
                    return AttributeNames.X_DIMENSION;

                case "y-dimension":
                    return AttributeNames.Y_DIMENSION;

                case "media-source-properties":
                    return AttributeNames.MEDIA_SOURCE_PROPERTIES;

                case "media-source-feed-direction":
                    return AttributeNames.MEDIA_SOURCE_FEED_DIRECTION;

                case "media-source-feed-orientation":
                    return AttributeNames.MEDIA_SOURCE_FEED_ORIENTATION;

                // "media-source" returns MEDIA_SOURCE, separate from the "media-source-properties"
                // and "media-source-supported" cases.
                case "media-source":
                    return AttributeNames.MEDIA_SOURCE;

                case "media-type":
                    return AttributeNames.MEDIA_TYPE;

                case "media-color":
                    return AttributeNames.MEDIA_COLOR;

                case "media-left-margin":
                    return AttributeNames.MEDIA_LEFT_MARGIN;

                case "media-right-margin":
                    return AttributeNames.MEDIA_RIGHT_MARGIN;

                case "media-top-margin":
                    return AttributeNames.MEDIA_TOP_MARGIN;

                case "media-bottom-margin":
                    return AttributeNames.MEDIA_BOTTOM_MARGIN;

                case "media-col-supported":
                    return AttributeNames.MEDIA_COL_SUPPORTED;

                case "media-col-default":
                    return AttributeNames.MEDIA_COL_DEFAULT;

                case "media-size-supported":
                    return AttributeNames.MEDIA_SIZE_SUPPORTED;

                case "output-mode-default":
                    return AttributeNames.OUTPUT_MODE_DEFAULT;

                case "output-mode-supported":
                    return AttributeNames.OUTPUT_MODE_SUPPORTED;

                case "print-color-mode-default":
                    return AttributeNames.PRINT_COLOR_MODE_DEFAULT;

                case "print-color-mode-supported":
                    return AttributeNames.PRINT_COLOR_MODE_SUPPORTED;

                case "job-password-supported":
                    return AttributeNames.JOB_PASSWORD_SUPPORTED;

                case "job-password-encryption-supported":
                    return AttributeNames.JOB_PASSWORD_ENCRYPTION_SUPPORTED;

                case "document-format-preferred":
                    return AttributeNames.DOCUMENT_FORMAT_PREFERRED;

                case "jpeg-x-dimension-supported":
                    return AttributeNames.JPEG_X_DIMENSION_SUPPORTED;

                case "jpeg-y-dimension-supported":
                    return AttributeNames.JPEG_Y_DIMENSION_SUPPORTED;

                case "landscape-orientation-requested-preferred":
                    return AttributeNames.LANDSCAPE_ORIENTATION_REQUESTED_PREFERRED;

                // The marker list names each map to their own member; this method does not relate
                // the lists to each other.
                case "marker-colors":
                    return AttributeNames.MARKER_COLORS;

                case "marker-high-levels":
                    return AttributeNames.MARKER_HIGH_LEVELS;

                case "marker-levels":
                    return AttributeNames.MARKER_LEVELS;

                case "marker-low-levels":
                    return AttributeNames.MARKER_LOW_LEVELS;

                case "marker-names":
                    return AttributeNames.MARKER_NAMES;

                case "marker-types":
                    return AttributeNames.MARKER_TYPES;

                case "media-bottom-margin-supported":
                    return AttributeNames.MEDIA_BOTTOM_MARGIN_SUPPORTED;

                case "media-left-margin-supported":
                    return AttributeNames.MEDIA_LEFT_MARGIN_SUPPORTED;

                case "media-right-margin-supported":
                    return AttributeNames.MEDIA_RIGHT_MARGIN_SUPPORTED;

                case "media-source-supported":
                    return AttributeNames.MEDIA_SOURCE_SUPPORTED;

                case "media-top-margin-supported":
                    return AttributeNames.MEDIA_TOP_MARGIN_SUPPORTED;

                case "media-type-supported":
                    return AttributeNames.MEDIA_TYPE_SUPPORTED;

                case "pdf-versions-supported":
                    return AttributeNames.PDF_VERSIONS_SUPPORTED;

                case "printer-icons":
                    return AttributeNames.PRINTER_ICONS;

                case "printer-supply-info-uri":
                    return AttributeNames.PRINTER_SUPPLY_INFO_URI;

                case "printer-uuid":
                    return AttributeNames.PRINTER_UUID;

                case "urf-supported":
                    return AttributeNames.URF_SUPPORTED;

                case "printer-alert":
                    return AttributeNames.PRINTER_ALERT;

                case "printer-alert-description":
                    return AttributeNames.PRINTER_ALERT_DESCRIPTION;

                case "printer-device-id":
                    return AttributeNames.PRINTER_DEVICE_ID;

                case "overrides-supported":
                    return AttributeNames.OVERRIDES_SUPPORTED;

                // "printer-state-change-time" returns PRINTER_STATE_CHANGE_TIME; the "date-time"
                // variant is matched later by its own case.
                case "printer-state-change-time":
                    return AttributeNames.PRINTER_STATE_CHANGE_TIME;
                case "which-jobs-supported":
                    return AttributeNames.WHICH_JOBS_SUPPORTED;

                case "printer-dns-sd-name":
                    return AttributeNames.PRINTER_DNS_SD_NAME;

                case "printer-kind":
                    return AttributeNames.PRINTER_KIND;

                case "printer-firmware-name":
                    return AttributeNames.PRINTER_FIRMWARE_NAME;

                case "printer-firmware-string-version":
                    return AttributeNames.PRINTER_FIRMWARE_STRING_VERSION;

                case "printer-firmware-version":
                    return AttributeNames.PRINTER_FIRMWARE_VERSION;

                case "printer-geo-location":
                    return AttributeNames.PRINTER_GEO_LOCATION;
                case "identify-actions-supported":
                    return AttributeNames.IDENTIFY_ACTIONS_SUPPORTED;

                case "identify-actions-default":
                    return AttributeNames.IDENTIFY_ACTIONS_DEFAULT;
                // Both the identify-action cases above and this one return their member at once,
                // like every case here; the spacing between cases has no effect.
                case "ipp-features-supported":
                    return AttributeNames.IPP_FEATURES_SUPPORTED;

                case "print-scaling-default":
                    return AttributeNames.PRINT_SCALING_DEFAULT;
                
                case "print-scaling-supported":
                    return AttributeNames.PRINT_SCALING_SUPPORTED;

                case "print-content-optimize-default":
                    return AttributeNames.PRINT_CONTENT_OPTIMIZE_DEFAULT;

                case "print-content-optimize-supported":
                    return AttributeNames.PRINT_CONTENT_OPTIMIZE_SUPPORTED;

                case "printer-mandatory-job-attributes":
                    return AttributeNames.PRINTER_MANDATORY_JOB_ATTRIBUTES;

                case "job-account-id-default":
                    return AttributeNames.JOB_ACCOUNT_ID_DEFAULT;

                case "job-account-id-supported":
                    return AttributeNames.JOB_ACCOUNT_ID_SUPPORTED;

                case "job-accounting-user-id-default":
                    return AttributeNames.JOB_ACCOUNTING_USER_ID_DEFAULT;

                case "job-accounting-user-id-supported":
                    return AttributeNames.JOB_ACCOUNTING_USER_ID_SUPPORTED;

                case "printer-charge-info":
                    return AttributeNames.PRINTER_CHARGE_INFO;

                case "printer-charge-info-uri":
                    return AttributeNames.PRINTER_CHARGE_INFO_URI;

                case "printer-input-tray":
                    return AttributeNames.PRINTER_INPUT_TRAY;

                case "printer-output-tray":
                    return AttributeNames.PRINTER_OUTPUT_TRAY;

                // Full-string match: this name contains "multiple-operation-time-out" but only
                // ever reaches this case, returning MULTIPLE_OPERATION_TIME_OUT_ACTION.
                case "multiple-operation-time-out-action":
                    return AttributeNames.MULTIPLE_OPERATION_TIME_OUT_ACTION;

                case "printer-config-change-date-time":
                    return AttributeNames.PRINTER_CONFIG_CHANGE_DATE_TIME;

                case "printer-config-change-time":
                    return AttributeNames.PRINTER_CONFIG_CHANGE_TIME;

                // Separate from "printer-state-change-time": the one name returns
                // PRINTER_STATE_CHANGE_DATE_TIME and the other PRINTER_STATE_CHANGE_TIME.
                case "printer-state-change-date-time":
                    return AttributeNames.PRINTER_STATE_CHANGE_DATE_TIME;
                
                case "printer-organization":
                    return AttributeNames.PRINTER_ORGANIZATION;
                               
                case "printer-organizational-unit":
                    return AttributeNames.PRINTER_ORGANIZATIONAL_UNIT;
                                 
                case "printer-get-attributes-supported":
                    return AttributeNames.PRINTER_GET_ATTRIBUTES_SUPPORTED;

                case "auth-info-required":
                    return AttributeNames.AUTH_INFO_REQUIRED;

                case "job-authorization-uri-supported":
                    return AttributeNames.JOB_AUTHORIZATION_URI_SUPPORTED;

                case "printer-finisher":
                    return AttributeNames.PRINTER_FINISHER;

                case "printer-finisher-description":
                    return AttributeNames.PRINTER_FINISHER_DESCRIPTION;
                
                case "finishings-col-supported":
                    return AttributeNames.FINISHINGS_COL_SUPPORTED;

                case "jpeg-features-supported":
                    return AttributeNames.JPEG_FEATURES_SUPPORTED;

                case "job-password-length-supported":
                    return AttributeNames.JOB_PASSWORD_LENGTH_SUPPORTED;

                case "job-password-repertoire-supported":
                    return AttributeNames.JOB_PASSWORD_REPERTOIRE_SUPPORTED;

                case "job-password-repertoire-configured":
                    return AttributeNames.JOB_PASSWORD_REPERTOIRE_CONFIGURED;

                case "media-type-default":
                    return AttributeNames.MEDIA_TYPE_DEFAULT;

                // The bare job-template name "copies" returns COPIES, not COPIES_DEFAULT.
                case "copies":
                    return AttributeNames.COPIES;

                // The job-object names are looked up through the same switch, so one call resolves
                // both printer and job attribute names.
                case "job-id":
                    return AttributeNames.JOB_ID;

                case "job-state":
                    return AttributeNames.JOB_STATE;
                
                case "job-state-reasons":
                    return AttributeNames.JOB_STATE_REASONS;

                case "job-name":
                    return AttributeNames.JOB_NAME;

                case "job-originating-user-name":
                    return AttributeNames.JOB_ORIGINATING_USER_NAME;

                case "date-time-at-creation":
                    return AttributeNames.DATE_TIME_AT_CREATION;

                case "date-time-at-completed":
                    return AttributeNames.DATE_TIME_AT_COMPLETED;

                // Reached for every name without a case, including null and the empty string; the
                // caller receives ATTR_NOT_SPECIFIED, numeric value 0, and cannot tell from the
                // result which name was unrecognised.
                default:
                    // string.Format writes a null argument as empty text, so a null name produces
                    // the message with an empty pair of quotes instead of throwing here.
                    string sDebugMessage = string.Format("The attribute \"{0}\" not used in xml construction?!. Should we add??", sEnum);
                    // The unrecognised name is passed to Logging.Log3 on each such call; a
                    // response that repeats an unknown name calls it once per occurrence.
                    Logging.Log3(sDebugMessage);
                    // ATTR_NOT_SPECIFIED is the single fallback value, so callers that skip
                    // unknown attributes can compare against it directly.
                    return AttributeNames.ATTR_NOT_SPECIFIED;
            }
        }
    }
}
