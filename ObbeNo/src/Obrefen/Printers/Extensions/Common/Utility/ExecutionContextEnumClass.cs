/*
 * Maps the text name of an execution context to an enum value, and declares a nested enum that
 * gives each context a fixed numeric code from 31500 to 31689. The static converter keeps no
 * state. It checks the name with Enum.IsDefined before it calls Enum.Parse, so any input it cannot
 * match becomes ECIE_NOT_SPECIFIED instead of an exception. The converter's global::-qualified
 * type is the namespace-level ExecutionContextEnum, not the nested enum of the same name. The
 * nested enum is a separate type and is reached as ExecutionContextEnumClass.ExecutionContextEnum.
 */
using System;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    /// <summary>
    /// 
    /// Wrapper class for XC_ExecutionContext enum types.
    /// Note that early we used the term Execution Context Enum, but later, renamed the enum term to be XC_ExecutionContextEnum
    /// </summary>
    public class ExecutionContextEnumClass
    {
        /// <summary>
        /// Converts the exact name of an execution context into its enum value.
        /// Unknown or missing names yield ECIE_NOT_SPECIFIED.
        /// </summary>
        public static global::Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum ConvertExecutionContextEnumString(string sEnum)
        {
            // The null test must come first because Enum.IsDefined throws ArgumentNullException
            // for a null value. With a string argument, IsDefined matches member names exactly and
            // is case-sensitive. Numeric text such as "31501", a comma-joined list of names, or a
            // name in the wrong case therefore fails here and goes to the fallback, although
            // Enum.Parse on its own would accept numeric text.
            if (sEnum != null && Enum.IsDefined(typeof(global::Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum), sEnum))
            {
                // Enum.Parse runs only after IsDefined has confirmed the name, so it cannot throw
                // here for a bad name. It looks the name up a second time by reflection, and the
                // cast is needed because Parse returns object.
                return (global::Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum)Enum.Parse(typeof(global::Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum), sEnum);
            }
            // The fallback covers null, unknown names, wrong-case names and numeric strings.
            // Because of this, a caller cannot tell an input of "ECIE_NOT_SPECIFIED" apart from an
            // input that failed to match.
            return global::Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.ECIE_NOT_SPECIFIED;
        }

        /// <summary>
        /// 
        /// This enum is to assist translation from XC+ data modeling C++ code.
        /// </summary>
        public enum ExecutionContextEnum
        {
            /// <summary>
            /// This is the base code, and every later member is set to an explicit literal one
            /// above the member before it. Moving a line therefore never changes any number; only
            /// editing a literal does. default(ExecutionContextEnum) is 0, which is not a member,
            /// so an uninitialized field of this type does not equal ECIE_NOT_SPECIFIED.
            /// </summary>
            ECIE_NOT_SPECIFIED = 31500,
            /// <summary>
            /// A member's offset from the base follows from its literal. For example,
            /// ECIE_IMPORT_XCAP is 31569, which is 69 above 31500, so (int)ECIE_IMPORT_XCAP -
            /// (int)ECIE_NOT_SPECIFIED gives 69.
            /// </summary>
            ECIE_ACTIVE_DEFAULTS_CAPABILITIES_VALIDATION = 31501,
            ECIE_ADVANCED_XCPT_FILTER_GENERATE_ADVANCED_PDL = 31502,
            ECIE_APPLICATION_ON_CANCEL_PROCESSING = 31503,
            ECIE_APPLICATION_ON_CLOSE_PROCESSING = 31504,
            ECIE_APPLICATION_ON_OK_PROCESSING = 31505,
            ECIE_APPLY_LIST_OF_ATTRIBUTES_DEFAULT_VALUE_ON_CREATION = 31506,
            ECIE_ASSIGN_CURRENT_SETTINGS_TO_OTHER_SETTINGS = 31507,
            ECIE_ASSIGN_CURRENT_SETTINGS_TO_OVERRIDDEN_DEFAULTS = 31508,
            /// <summary>
            /// Numbers follow declaration order, not alphabetical order. This entry and the three
            /// after it sit among the ASSIGN names yet take the next four codes, 31509 to 31512.
            /// </summary>
            ECIE_INIT_OVERRIDDEN_DEFAULTS_WITH_FACTORY_DEFAULTS = 31509,
            ECIE_IMPORT_OVERRIDDEN_DEFAULTS_FROM_PRINT_TICKET = 31510,
            ECIE_IMPORT_OVERRIDDEN_DEFAULTS_FROM_SCAN_DEFAULTS = 31511,
            ECIE_ESTABLISH_OVERRIDDEN_DEFAULTS = 31512,
            ECIE_ATTRIBUTE_BYTE_LIST_TRANSLATOR = 31513,
            ECIE_ATTRIBUTE_TRANSLATOR_FOR_XML = 31514,
            ECIE_ATTRIBUTE_TRANSLATOR_FOR_XML_PARSING = 31515,
            ECIE_CAPABILITIES_TRANSFORMER = 31516,
            ECIE_COPY_PRINTER_STOCK_TO_CONTEXT = 31517,
            ECIE_CURRENT_SETTINGS_CAPABILITIES_VALIDATION = 31518,
            ECIE_CURRENT_SETTINGS_CAPABILITIES_VALIDATION_AFTER_CONSTRAINT_ENGINE = 31519,
            ECIE_DATAMODEL_INITIALIZE_CONSTRAINT_ENGINE = 31520,
            /// <summary>
            /// Only the literal value identifies this member in numeric form. Renaming it would
            /// change what name-based lookups accept, but its code 31521 would stay the same.
            /// </summary>
            ECIE_NOTIFICATION_CHANGE_TO_ISOLATE_USER_INTENDED_CHANGES_FOR_CS9372_2014_MAY_12 = 31521,
            ECIE_DEFERRING_NOTIFICATION_FOR_FUTURE_DELIVERY = 31522,
            ECIE_DETECT_OVERFLOW_FOR_EXPORT_DATAMODEL_DOC_ATTRIBUTEBYTES_TO_PRINTTICKET = 31523,
            ECIE_DETECT_OVERFLOW_FOR_EXPORT_OBREFEN_PUBLIC_DOC_SETTINGS_TO_PRINTTICKET = 31524,
            ECIE_DEVICE_STATUS_APP = 31525,
            ECIE_DEVICE_STATUS_APP_FOR_JOB_TRACKING = 31526,
            ECIE_DEVICE_STATUS_JOB_TRACKER_INITIALIZE_APPLICATION = 31527,
            ECIE_DM_INTEGRATE_SOURCE_DATA_BLOCK = 31528,
            ECIE_DM_POPULATE_FROM_SOURCE_DATA = 31529,
            ECIE_DM_POPULATE_FROM_STATE_DATA = 31530,
            ECIE_DM_UPDATE_CURRENT_SETTINGS_BLOCK = 31531,
            ECIE_DO_APPLY_CHANGES = 31532,
            ECIE_DO_XCAP_TESTING_OR_PROCESSING = 31533,
            ECIE_ENABLE_ALL_SUPPORTED_FEATURE_NOTIFICATION_INFRASTRUCTURE = 31534,
            ECIE_ENABLE_SUPPORTED_FEATURE_NOTIFICATIONS_FOR_DEFAULT_SETTINGS = 31535,
            ECIE_EVENT_CAN_UPDATE_CURRENT_SETTINGS_AFTER_DM_INIT = 31536,
            ECIE_EVENT_FACTORY_DEFAULTS_INITIALIZED = 31537,
            ECIE_EVENT_CURRENT_SETTINGS_INITIALIZED = 31538,
            ECIE_EVENT_DRIVER_DEFAULT_ALL = 31539,
            ECIE_EXECUTE_CONSTRAINT = 31540,
            ECIE_EXPORT_ANNOTATION_DEFINITION = 31541,
            ECIE_EXPORT_SAVED_SETINGS_STORE_TO_FILE = 31542,
            ECIE_EXPORT_DATAMODEL_DOC_ATTRIBUTEBYTES_TO_UPDATE_PRINTTICKET = 31543,
            ECIE_EXPORT_USER_STOCKS_TO_FILE = 31544,
            ECIE_EXPORT_CURRENT_SETTINGS_FOR_DEBUGGING = 31545,
            ECIE_EXPORT_FACTORY_DEFAULTS_FOR_DEBUGGING = 31546,
            ECIE_EXPORT_OVERRIDDEN_DEFAULTS_FOR_DEBUGGING = 31547,
            ECIE_EXPORT_CAPABILITIES_AND_DEFAULTS_FOR_DEBUGGING = 31548,
            ECIE_EXPORT_SCAN_CAPABILITIES_AND_DEFAULTS_FOR_DEBUGGING = 31549,
            ECIE_EXPORT_XCAP_IN_DO_XCAP_TESTING_OR_PROCESSING = 31550,
            ECIE_EXPORT_OBREFEN_PUBLIC_DOC_SETTINGS_TO_UPDATE_PRINTTICKET = 31551,
            ECIE_EXPORT_XPIF_FILE = 31552,
            ECIE_FEATURE_VALUE_CHANGES_DUE_TO_SUPPORTED_FEATURE_CHANGES = 31553,
            ECIE_FULLY_POPULATE_CAPABILITIES = 31554,
            ECIE_GENERATE_DATAMODEL_XPIF_OR_XCPT = 31555,
            ECIE_GENERATE_LEGACY_PDL_PRINT_INSTRUCTIONS = 31556,
            ECIE_GENERATE_MINIMUM_XPIF = 31557,
            ECIE_HANDLE_ON_FIXED_DOCUMENT_SEQUENCE = 31558,
            ECIE_IMPORT_ACTIVE_DEFAULT_SETTINGS = 31559,
            ECIE_IMPORT_ANNOTATION_DEFINITION = 31560,
            ECIE_IMPORT_CBR_XML_DATA = 31561,
            ECIE_IMPORT_DATAMODEL_DOC_ATTRIBUTEBYTES_INTO_CURRENT_SETTINGS = 31562,
            ECIE_IMPORT_DRIVER_VERSION_ATTRIBUTES_FROM_XML = 31563,
            ECIE_IMPORT_FROM_PRINT_TICKET = 31564,
            ECIE_IMPORT_MICROSOFT_PUBLIC_PRINT_TICKET_INTO_CURRENT_SETTINGS = 31565,
            ECIE_IMPORT_PRINTER_STOCKS_FROM_FILE = 31566,
            ECIE_IMPORT_SETTINGS_NOTIFY_SECOND_PASS = 31567,
            ECIE_IMPORT_USER_STOCKS_FROM_FILE = 31568,
            ECIE_IMPORT_XCAP = 31569,
            ECIE_IMPORT_SCAN_XCAP = 31570,
            ECIE_IMPORT_XCAP_IN_DO_XCAP_TESTING_OR_PROCESSING = 31571,
            ECIE_IMPORT_OBREFEN_PUBLIC_DOC_SETTINGS_INTO_CURRENT_SETTINGS = 31572,
            ECIE_IMPORT_XPIF_FILE = 31573,
            ECIE_IMPORT_XSDF = 31574,
            ECIE_IMPORTED_FEATURES_ELIGIBLE_FOR_UPGRADE = 31575,
            ECIE_IMPORTING_A_LIST_VALUE_IN_SETVALUEHELPER = 31576,
            ECIE_INIT_CURRENT_SETTINGS_FROM_DEFAULTS = 31577,
            ECIE_INIT_SPECIAL_PAGES_SERVICES = 31578,
            ECIE_INIT_TEMPORARY_SPECIAL_PAGES_SERVICES = 31579,
            ECIE_INITIALIZE_DEVICE_STATUS_FOR_JOB_TRACKING = 31580,
            ECIE_INITIALIZE_DEVICE_STATUS_JOB_TRACKER_APP = 31581,
            ECIE_INITIALIZE_QUEUE_SETTINGS_APP = 31582,
            ECIE_INITIALIZE_UI_FOR_JOB_TRACKER_OR_DEVICE_STATUS = 31583,
            ECIE_INITIALIZE_UI_FOR_PRINT_JOB_EVENT_MANAGER = 31584,
            ECIE_INITIALIZE_UI_FOR_QUEUE_SETTINGS = 31585,
            ECIE_INITIALIZE_UI_FOR_VOYAGER_DESKTOP_APP = 31586,
            ECIE_INITIALIZE_VOYAGER_DESKTOP_APP = 31587,
            ECIE_INITIALIZE_VALMELIO_APP = 31588,
            /// <summary>
            /// This member and the next differ only by a suffix. An exact-name lookup of
            /// ECIE_INTEGRATE_SOURCE_DATA resolves to 31589 and never to 31590.
            /// </summary>
            ECIE_INTEGRATE_SOURCE_DATA = 31589,
            ECIE_INTEGRATE_SOURCE_DATA_FROM_DATA_SOURCES = 31590,
            ECIE_MERGE_FACTORY_DEFAULTS_INTO_OVERRIDDEN_DEFAULTS = 31591,
            ECIE_NOTIFY_CURRENT_VALUE_CHANGED = 31592,
            ECIE_NOTIFY_DEFAULT_VALUE_CHANGED = 31593,
            ECIE_NOTIFY_DATA_MODEL_READY_FOR_USE = 31594,
            ECIE_NOTIFY_FEATURE_RESTRICTED_STATE_CHANGED = 31595,
            ECIE_NOTIFY_IS_REQUIRED_FEATURE_CHANGED = 31596,
            ECIE_NOTIFY_IS_SUPPORTED_FEATURE_CHANGED = 31597,
            ECIE_NOTIFY_IS_USER_DEFINABLE_FEATURE_CHANGED = 31598,
            ECIE_NOTIFY_OPTION_STATES_CHANGED = 31599,
            ECIE_NOTIFY_SUPPORTED_VALUES_CHANGED = 31600,
            ECIE_NOTIFY_UNSPECIFIED_RESTRICTED_STATE_CHANGED = 31601,
            ECIE_ON_FIXED_DOCUMENT_SEQUENCE = 31602,
            ECIE_PREPARE_TO_APPLY_CHANGES = 31603,
            ECIE_PROCESS_CONSTRAINTS = 31604,
            ECIE_PROCESS_NOTIFICATION = 31605,
            ECIE_QUEUE_SETTINGS_APP = 31606,
            ECIE_REGISTER_AS_DATA_MODEL_SERVICE_PROVIDER = 31607,
            ECIE_REGISTER_FOR_INTEGRATE_SOURCE_DATA = 31608,
            ECIE_REGISTER_FOR_UPDATE_CURRENT_SETTINGS = 31609,
            ECIE_REINITIALIZE_DEVICE_STATUS_JOB_TRACKER_APP = 31610,
            ECIE_REINITIALIZE_QUEUE_SETTINGS_APP = 31611,
            ECIE_REQUIRED_FEATURES_ENFORCEMENT = 31612,
            ECIE_SAVE_FEATURE_SERVICES_FOR_UPGRADE_HANDLING = 31613,
            ECIE_SAVE_SOURCE_DATA_INTEGRATOR_INTERFACES_FOR_UPGRADE_HANDLING = 31614,
            ECIE_SEND_NOTIFICATIONS_AFTER_CAPABILITIES_VALIDATION = 31615,
            ECIE_SEND_NOTIFICATIONS_AFTER_DEFAULT_ALL_EVENT = 31616,
            ECIE_SEND_NOTIFICATIONS_AFTER_INTEGRATE_SOURCE_DATA = 31617,
            ECIE_SEND_NOTIFICATIONS_AFTER_SET_TO_DEFAULT_VALUES = 31618,
            ECIE_SEND_NOTIFICATIONS_AFTER_UPDATE_CURRENT_SETTINGS = 31619,
            ECIE_SEND_NOTIFICATIONS_AFTER_OVERRIDING_DEFAULT_VALUES = 31620,
            ECIE_SENDING_DEFERRED_NOTIFICATIONS_FROM_EARLIER_CHANGES = 31621,
            ECIE_SET_CAPABILITIES_IN_FEATURE_REF_CLR = 31622,
            ECIE_SET_CURRENT_VALUE_DATA_BINDING = 31623,
            ECIE_SET_IS_SPECIFIED_DATA_BINDING = 31624,
            ECIE_SET_MEDIA_COL_TO_SPECIFIED_IN_FEATURE_REF_CLR = 31625,
            ECIE_SET_TO_DEFAULT_VALUES = 31626,
            ECIE_SETTINGS_IMPORTER = 31627,
            ECIE_SETTINGS_INTERSECTOR = 31628,
            ECIE_SETTINGS_REPORT_CHANGES_DUE_TO_NEWLY_SPECIFIED_PARENT = 31629,
            ECIE_SETTINGS_VALIDATOR = 31630,
            ECIE_START_ENFORCING_REQUIRED_FEATURES = 31631,
            ECIE_SUPPLEMENTAL_DEFAULTS_CAPABILITIES_VALIDATION = 31632,
            /// <summary>
            /// This entry comes after SUPPLEMENTAL_DEFAULTS_CAPABILITIES_VALIDATION and so gets
            /// 31633, one above it, even though the two are not in alphabetical order.
            /// </summary>
            ECIE_FACTORY_DEFAULTS_CAPABILITIES_VALIDATION = 31633,
            ECIE_THREAD_DEVICE_STATUS_UPDATE = 31634,
            ECIE_THREAD_LOAD_CBRS_FROM_DEVICE = 31635,
            ECIE_THREADED_BIDI_WM_UPDATE_STATUS_IN_DATA_MODEL = 31636,
            ECIE_UI_ACTIVE_TAB_MOLECULE = 31637,
            ECIE_UI_CREATE_PRESENTATION = 31638,
            ECIE_UI_DIALOG = 31639,
            ECIE_UI_FINISHING_HANDLER_CLEAR_ALL_FINISHING_EXCEPT = 31640,
            ECIE_UI_FINISHING_HANDLER_GENERAL = 31641,
            ECIE_UI_FINISHING_HANDLER_PROCESS_SELECTION_CHANGE = 31642,
            ECIE_UI_FINISHING_HANDLER_UI_FEATURE_CHANGED = 31643,
            ECIE_UI_HANDLER_INTEGRATE_SOURCE_DATA = 31644,
            ECIE_UI_MENU_ITEM_CLICKED = 31645,
            ECIE_UI_ON_FEATURE_PROPERTY_CHANGED = 31646,
            ECIE_UI_PROCESS_MENU_ITEM_SELECTION = 31647,
            ECIE_UI_SET_CURRENT_VALUE_IN_BOOLEAN_RADIO_BUTTON_TILE = 31648,
            ECIE_UI_SET_CURRENT_VALUE_IN_CHECKED_COMBOBOX_TILE = 31649,
            ECIE_UI_SET_CURRENT_VALUE_IN_COMBO_TILE = 31650,
            ECIE_UI_SET_CURRENT_VALUE_IN_DIMENSION_SPIN_TILE = 31651,
            ECIE_UI_SET_CURRENT_VALUE_IN_RADIO_BUTTON_TILE = 31652,
            ECIE_UI_SET_CURRENT_VALUE_IN_SPIN_TILE = 31653,
            ECIE_UI_SET_CURRENT_VALUE_IN_PASSWORD_TILE = 31654,
            ECIE_UI_SPECIAL_PAGES_HANDLER = 31655,
            ECIE_UI_SAVED_SETTINGS_HANDLER = 31656,
            ECIE_UI_UPDATE_STATE_VALUES = 31657,
            ECIE_UNDO_LAST_TRANSACTION = 31658,
            ECIE_UNREGISTER_FOR_INTEGRATE_SOURCE_DATA = 31659,
            ECIE_UNREGISTER_FOR_UPDATE_CURRENT_SETTINGS = 31660,
            /// <summary>
            /// ECIE_UPDATE_CURRENT_SETTINGS (31661) and
            /// ECIE_UPDATE_CURRENT_SETTINGS_BY_DATA_SOURCES (31662) are separate values. Code that
            /// compares against one does not match the other.
            /// </summary>
            ECIE_UPDATE_CURRENT_SETTINGS = 31661,
            ECIE_UPDATE_CURRENT_SETTINGS_BY_DATA_SOURCES = 31662,
            ECIE_UPDATE_DATAMODEL_WITH_BIDI_STATUS_DURING_DATAMODEL_INIT = 31663,
            ECIE_UPDATE_JOB_TICKET_AFTER_PRINT_INSTRUCTION_GENERATION = 31664,
            ECIE_UPDATE_USER_NAME_IN_PRINT_TICKET = 31665,
            ECIE_UPGRADE_OBSERVERS_NOTIFIED_ABOUT_IMPORTED_FEATURES = 31666,
            ECIE_UPGRADED_IMPORT_OPERATION_COMPLETE = 31667,
            ECIE_VALIDATE_SETTINGS_AT_DRIVER_UI_MAIN_OK_BUT_ONLY_ASSERT_DO_NOT_RESOLVE = 31668,
            ECIE_VOYAGER_DESKTOP_APP = 31669,
            ECIE_WARMUP_VOYAGER_DESKTOP_APP = 31670,
            ECIE_XCAP_TRANSLATOR = 31671,
            ECIE_VALMELIO_APP = 31672,
            ECIE_VALMELIO_LOADER = 31673,
            ECIE_VALMELIO_LOADER_RUN = 31674,
            ECIE_XPIF_TRANSLATOR = 31675,
            ECIE_XPS_FILTER_START_OPERATION = 31676,
            /// <summary>
            /// From here on, members are appended in declaration order with consecutive codes, so
            /// their names no longer follow the alphabetical run above.
            /// </summary>
            ECIE_OVERRIDE_DEFAULTS_WITH_XML_CONFIG_SETTINGS = 31677,
            ECIE_UI_ADD_FEATURE_AS_SUPPORTED = 31678,
            /// <summary>
            /// The three PSA_WORKFLOW entries take 31679 to 31681, and the three PSA_EXTENSION
            /// entries that follow take 31682 to 31684.
            /// </summary>
            ECIE_PSA_WORKFLOW_BKG_TASK_RUN = 31679,
            ECIE_PSA_WORKFLOW_BKG_TASK_ON_JOB_STARTING = 31680,
            ECIE_PSA_WORKFLOW_BKG_TASK_ON_PDL_MODIFICATION_REQUESTED = 31681,
            ECIE_PSA_EXTENSION_BKG_TASK_RUN = 31682,
            ECIE_PSA_EXTENSION_BKG_TASK_ON_SESSION_PRINT_TICKET_VALIDATION_REQUESTED = 31683,
            ECIE_PSA_EXTENSION_BKG_TASK_ON_SESSION_PRINT_DEVICE_CAPABILITIES_CHANGED = 31684,
            /// <summary>
            /// Each of these four members repeats an earlier name with the suffix
            /// _IN_PRINT_TICKET_DATA_SOURCE: INTEGRATE_SOURCE_DATA (31589), UPDATE_CURRENT_SETTINGS
            /// (31661), PREPARE_TO_APPLY_CHANGES (31603) and DO_APPLY_CHANGES (31532). They get the
            /// new codes 31685 to 31688, so the numbers never collide with the earlier ones.
            /// </summary>
            ECIE_INTEGRATE_SOURCE_DATA_IN_PRINT_TICKET_DATA_SOURCE = 31685,
            ECIE_UPDATE_CURRENT_SETTINGS_IN_PRINT_TICKET_DATA_SOURCE = 31686,
            ECIE_PREPARE_TO_APPLY_CHANGES_IN_PRINT_TICKET_DATA_SOURCE = 31687,
            ECIE_DO_APPLY_CHANGES_IN_PRINT_TICKET_DATA_SOURCE = 31688,
            /// <summary>
            /// This is the largest value, so the enum spans 31500 to 31689 with 190 named values,
            /// and (int)ECIE_NO_MORE_ENUMS - 31500 gives 189, the number of members before it. A
            /// member added after this line would be larger than it. To keep this member last, a
            /// new member needs this member's current literal, and this literal must be raised by
            /// hand, because the explicit values stop the compiler from renumbering anything.
            /// </summary>
            ECIE_NO_MORE_ENUMS = 31689,
        }
    }
}
