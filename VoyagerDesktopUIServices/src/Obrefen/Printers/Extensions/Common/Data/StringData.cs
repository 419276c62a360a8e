/*
 * Holds a piece of UI text as a base string plus a StringRequest saying how its shown text is to
 * be produced, and keeps the resolved text apart from both. Constructors take the request either
 * as the enum or as a "STRING_REQUEST_..." name, which GetStringRequestEnum turns into the enum.
 * The resolved text is stored by SetDisplayString and read through DisplayString, which asserts
 * that it was set first, so SetDisplayString must run before any read. IsDisplayStringSet lets
 * callers check this, and DebugDisplayString reads the text without the check.
 */
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class StringData
    {
        /// <summary>
        /// Stays null until SetDisplayString is called, and null is what marks the text as
        /// unresolved; an empty string counts as set.
        /// </summary>
        private string _displayString;
        /// <summary>
        /// BaseString stays null and the display text unset; Pad is 0 from its initializer.
        /// </summary>
        public StringData()
        {
            Request = StringRequest.NONE;
            CanChangeAtRuntime = false;
        }

        public StringData(string baseString)
        {
            BaseString = baseString;
            Request = StringRequest.NONE;
            CanChangeAtRuntime = false;
        }

        /// <summary>
        /// The enum is stored as given, with no name lookup.
        /// </summary>
        public StringData(string baseString, StringRequest request, bool canChangeAtRuntime = false)
        {
            BaseString = baseString;
            Request = request;
            CanChangeAtRuntime = canChangeAtRuntime;
        }

        /// <summary>
        /// The request name goes through GetStringRequestEnum, so null, "" or an unknown name all
        /// end as NONE, and an unknown name also fires the assertion there.
        /// </summary>
        public StringData(string baseString, string request, bool canChangeAtRuntime = false)
        {
            BaseString = baseString;
            Request = GetStringRequestEnum(request);
            CanChangeAtRuntime = canChangeAtRuntime;
        }

        /// <summary>
        /// Of all the constructors, only this one sets Pad; the others leave it at its initializer
        /// value of 0.
        /// </summary>
        public StringData(string baseString, string request, int iPad = 0, bool canChangeAtRuntime = false)
        {
            BaseString = baseString;
            Request = GetStringRequestEnum(request);
            Pad = iPad;
            CanChangeAtRuntime = canChangeAtRuntime;
        }


        /// <summary>
        /// The text is copied by reading other.DisplayString, so an unset source fires the
        /// assertion and the getter then returns "". The copy's field therefore holds "" rather
        /// than null, and IsDisplayStringSet on the copy returns true. Pad is not copied, so the
        /// copy keeps 0.
        /// </summary>
        public StringData(StringData other)
        {
            BaseString = other.BaseString;
            Request = other.Request;
            CanChangeAtRuntime = other.CanChangeAtRuntime;
            _displayString = other.DisplayString;
        }

        public string BaseString { get; set; }
        public StringRequest Request { get; set; }
        public bool CanChangeAtRuntime { get; set; }
        /// <summary>
        /// Defaults to 0 unless the constructor taking iPad supplies a value.
        /// </summary>
        public int Pad { get; set; } = 0;
        public string DisplayString
        {
            get
            {
                // This assertion is the check that SetDisplayString ran first; if execution goes
                // on past it, the null coalescing below returns "" instead of null.
                ObrefenDebug.Assert(_displayString != null, 
                    "You MUST initialize the display string (via StringRequestManager) before you can try to access it!");
                return _displayString??"";
            }
        }

        /// <summary>
        /// Gives the same text as DisplayString but never asserts, so it can be read while the text
        /// is still unresolved, yielding "" in that case.
        /// </summary>
        public string DebugDisplayString
        {
            get
            {
                return _displayString??"";
            }
        }

        /// <summary>
        /// Passing null puts the object back into the unset state, so IsDisplayStringSet returns
        /// false and DisplayString asserts again.
        /// </summary>
        public void SetDisplayString(string displayString)
        {
            _displayString = displayString;
        }

        /// <summary>
        /// Tests the raw field, so it returns true for an empty string and false only for null.
        /// </summary>
        public bool IsDisplayStringSet()
        {
            return _displayString != null;
        }

        /// <summary>
        /// Maps a request name to the enum by exact, case-sensitive match. Null, "" and
        /// "STRING_REQUEST_NONE" all return NONE without asserting. Any other unlisted name asserts
        /// and also returns NONE, so a NONE result alone does not tell an unknown name from an
        /// explicit none. For example, "STRING_REQUEST_CPSS" returns CPSS, while
        /// "string_request_cpss" falls to the default branch.
        /// </summary>
        public static StringRequest GetStringRequestEnum(string request)
        {
            // Null is handled before the switch, so a missing name counts the same as an empty
            // one.
            if (request == null)
                return StringRequest.NONE;

            switch (request)
            {
                case "STRING_REQUEST_NONE":
                // The empty string shares the NONE branch, so a blank name does not reach the
                // default branch and does not assert.
                case "":
                    return StringRequest.NONE;
                case "STRING_REQUEST_CPSS":
                    return StringRequest.CPSS;
                case "STRING_REQUEST_FROM_DATA_MODEL":
                    return StringRequest.FROM_DATA_MODEL;
                case "STRING_REQUEST_BASE_STRING":
                    return StringRequest.BASE_STRING;
                case "STRING_REQUEST_PRODUCT_OVERRIDE":
                    return StringRequest.PRODUCT_OVERRIDE;
                case "STRING_REQUEST_NO_PRODUCT_OVERRIDE":
                    return StringRequest.NO_PRODUCT_OVERRIDE;
                case "STRING_REQUEST_NO_PRODUCT_OVERRIDE_CPSS":
                    return StringRequest.NO_PRODUCT_OVERRIDE_CPSS;
                case "STRING_REQUEST_BOOKLET_FOLD":
                    return StringRequest.BOOKLET_FOLD;
                case "STRING_REQUEST_CUSTOM_MEDIA_SIZE":
                    return StringRequest.CUSTOM_MEDIA_SIZE;
                case "STRING_REQUEST_CUSTOM_MEDIA_WEIGHT":
                    return StringRequest.CUSTOM_MEDIA_WEIGHT;
                case "STRING_REQUEST_DEFAULT_CODE_HEADER":
                    return StringRequest.DEFAULT_CODE_HEADER;
                case "STRING_REQUEST_COVER_SETTINGS":
                    return StringRequest.COVER_SETTINGS;
                case "STRING_REQUEST_FINISHING":
                    return StringRequest.FINISHING;
                case "STRING_REQUEST_STAPLING":
                    return StringRequest.STAPLING;
                case "STRING_REQUEST_ONE_STAPLE":
                    return StringRequest.ONE_STAPLE;
                case "STRING_REQUEST_TWO_STAPLES":
                    return StringRequest.TWO_STAPLES;
                case "STRING_REQUEST_FOUR_STAPLES":
                    return StringRequest.FOUR_STAPLES;
                case "STRING_REQUEST_CENTER_STAPLE":
                    return StringRequest.CENTER_STAPLE;
                case "STRING_REQUEST_PUNCHING":
                    return StringRequest.PUNCHING;
                case "STRING_REQUEST_TWO_HOLE_PUNCH":
                    return StringRequest.TWO_HOLE_PUNCH;
                case "STRING_REQUEST_THREE_HOLE_PUNCH":
                    return StringRequest.THREE_HOLE_PUNCH;
                case "STRING_REQUEST_FOUR_HOLE_PUNCH":
                    return StringRequest.FOUR_HOLE_PUNCH;
                case "STRING_REQUEST_COIL_PUNCH":
                    return StringRequest.COIL_PUNCH;
                case "STRING_REQUEST_FOLDING":
                    return StringRequest.FOLDING;
                case "STRING_REQUEST_BI_FOLD":
                    return StringRequest.BI_FOLD;
                case "STRING_REQUEST_FOLDING_OR_BI_FOLD":
                    return StringRequest.FOLDING_OR_BI_FOLD;
                case "STRING_REQUEST_C_TRI_FOLD":
                    return StringRequest.C_TRI_FOLD;
                case "STRING_REQUEST_Z_TRI_FOLD":
                    return StringRequest.Z_TRI_FOLD;
                case "STRING_REQUEST_UNSPECIFIED":
                    return StringRequest.UNSPECIFIED;
                case "STRING_REQUEST_UNSPECIFIED_TYPE":
                    return StringRequest.UNSPECIFIED_TYPE;
                case "STRING_REQUEST_UNSPECIFIED_COLOR":
                    return StringRequest.UNSPECIFIED_COLOR;
                case "STRING_REQUEST_UNITS_RANGE_IN_PARENS":
                    return StringRequest.UNITS_RANGE_IN_PARENS;
                case "STRING_REQUEST_SECURE_SAMPLE_ALERT":
                    return StringRequest.SECURE_SAMPLE_ALERT;
                case "STRING_REQUEST_NUMBER_OF_PADS_ALERT":
                    return StringRequest.NUMBER_OF_PADS_ALERT;
                case "STRING_REQUEST_PAD_COPIES_FORMAT":
                    return StringRequest.PAD_COPIES_FORMAT;
                case "STRING_REQUEST_ADD_PREVIEW_AS_TO_PAPER_SIZE":
                    return StringRequest.ADD_PREVIEW_AS_TO_PAPER_SIZE;
                case "STRING_REQUEST_SECURE_PRINT_PASSCODE_RANGE":
                    return StringRequest.SECURE_PRINT_PASSCODE_RANGE;
                case "STRING_REQUEST_SAVED_JOB_PASSCODE_RANGE":
                    return StringRequest.SAVED_JOB_PASSCODE_RANGE;
                case "STRING_REQUEST_JOB_OR_PAGE_SETTINGS":
                    return StringRequest.JOB_OR_PAGE_SETTINGS;
                case "STRING_REQUEST_OUTPUT_DESTINATION":
                    return StringRequest.OUTPUT_DESTINATION;
                case "STRING_REQUEST_PERSONAL_PRINT":
                    return StringRequest.PERSONAL_PRINT;
                case "STRING_REQUEST_FAX_CONFIRMATION_SHEET_SENT_TO_PRINTER":
                    return StringRequest.FAX_CONFIRMATION_SHEET_SENT_TO_PRINTER;
                case "STRING_REQUEST_JOB_FORMAT":
                    return StringRequest.JOB_FORMAT;
                case "STRING_REQUEST_DFA_FINISHING":
                    return StringRequest.DFA_FINISHING;
                case "STRING_REQUEST_INSERTER":
                    return StringRequest.INSERTER;
                case "STRING_REQUEST_ASTERISK":
                    return StringRequest.ASTERISK;
                case "STRING_REQUEST_FOUR_ASTERISKS":
                    return StringRequest.FOUR_ASTERISKS;
                case "STRING_REQUEST_ONE_SIDED_IMAGE_SHIFT":
                    return StringRequest.ONE_SIDED_IMAGE_SHIFT;
                case "STRING_REQUEST_TWO_SIDED_IMAGE_SHIFT":
                    return StringRequest.TWO_SIDED_IMAGE_SHIFT;
                case "STRING_REQUEST_COLOR_ADJUSTMENTS":
                    return StringRequest.COLOR_ADJUSTMENTS;
                case "STRING_REQUEST_CLEAR_DRY_INK":
                    return StringRequest.CLEAR_DRY_INK;
                case "STRING_REQUEST_FLOOD_CLEAR":
                    return StringRequest.FLOOD_CLEAR;
                case "STRING_REQUEST_CLEAR_DRY_INK_CUSTOM":
                    return StringRequest.CLEAR_DRY_INK_CUSTOM;
                case "STRING_REQUEST_COLOR_EFFECTS":
                    return StringRequest.COLOR_EFFECTS;
                // Two names share one value here: both "STRING_REQUEST_LITERAL" and
                // "STRING_REQUEST_BASE_STRING" return BASE_STRING.
                case "STRING_REQUEST_LITERAL":
                    return StringRequest.BASE_STRING;
                case "STRING_REQUEST_SCAN_DEFAULT_FILENAME":
                    return StringRequest.SCAN_DEFAULT_FILENAME;
                // The name lacks the SCAN_ part that the enum member has, so only the exact text
                // "STRING_REQUEST_AUTO_STRAIGHTEN" maps to SCAN_AUTO_STRAIGHTEN.
                case "STRING_REQUEST_AUTO_STRAIGHTEN":
                    return StringRequest.SCAN_AUTO_STRAIGHTEN;
                case "STRING_REQUEST_SQUADRON_TRIAL":
                    return StringRequest.SQUADRON_TRIAL;
                case "STRING_REQUEST_VERIFY_BLANK_PAGE_NOTE":
                    return StringRequest.VERIFY_BLANK_PAGE_NOTE;
                case "STRING_REQUEST_SCAN_LANGUAGE":
                    return StringRequest.SCAN_LANGUAGE;
                case "STRING_REQUEST_AL_JOB_TYPE":
                    return StringRequest.AL_JOB_TYPE;
                case "STRING_REQUEST_SAVED_SETTINGS_OPTIONS":
                    return StringRequest.SAVED_SETTINGS_OPTIONS;
                case "STRING_REQUEST_MOST_CONSERVATIVE_NOTE":
                    return StringRequest.MOST_CONSERVATIVE_NOTE;
                case "STRING_REQUEST_CONSERVATIVE_NOTE":
                    return StringRequest.CONSERVATIVE_NOTE;
                case "STRING_REQUEST_BALANCED_NOTE":
                    return StringRequest.BALANCED_NOTE;
                case "STRING_REQUEST_AGGRESSIVE_NOTE":
                    return StringRequest.AGGRESSIVE_NOTE;
                case "STRING_REQUEST_MOST_AGGRESSIVE_NOTE":
                    return StringRequest.MOST_AGGRESSIVE_NOTE;
                // Reached by any name not listed above, including case variants and names with
                // extra spaces. The assertion message carries the name for diagnosis, and the
                // fallback to NONE lets the caller go on running.
                default:
                    ObrefenDebug.Assert(false, "Unhandled string request: " + request);
                    return StringRequest.NONE;
            }
        }
    }
}
