using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Data
{
    /// <summary>
    /// All of the things which can be done by subscribers
    /// </summary>
    public enum ActionRequest
    {
        /// <summary>
        /// NONE is 0 and the value of an unset request. Inserting a member renumbers every member
        /// after it, so if numbers are persisted or cast, append new members at the end instead.
        /// </summary>
        NONE,
        OPEN_DIALOG,
        OPEN_CONDITIONAL_DIALOG,
        EXTEND_PRESENTATION,
        LAUNCH_HELP,
        HIDE_DIALOG,
        REFRESH_AUTO_CONFIG_DATA,
        REFRESH_IPADDRESS_AND_SNMP_READ_NAME,
        NOTIFY_GLOBAL_PRINT_DRIVER_MANUAL_MODEL_SELECTION_CHANGED,
        NOTIFY_NETWORK_SETTING_CHANGE,
        REFRESH_STOCK_LIBRARY,
        CALCULATE_AND_OPEN_DIALOG,
        SELECT_LOADED_STOCK,
        NOTIFY_TAB_CHANGE_DOC_OPT,
        NOTIFY_TAB_CHANGE_IMG_OPT,
        NOTIFY_TAB_CHANGE_PRINTING_OPT,
        PREP_FOR_FINISHING_SELECTION,
        PREP_FOR_MULTI_FINISHING_SELECTION,
        PROCESS_FINISHING_SELECTION,
        GET_CUSTOM_VALUE,
        EXTEND_PRESENTATION_CONDITIONAL,
        OK_OUT_OF_CURRENT_DIALOG,
        PROCESS_COLOR_CORRECTION_SELECTION,
        CHANGE_MODE,
        ONE_TOUCH,
        OPEN_PANEL,
        CALCULATE_AND_OPEN_PANEL,
        LOAD_PANEL,
        SAVED_SETTING,
        INSERTER,
        COPY_COVERS_MEDIA,
        ADD_SPECIAL_PAGE,
        OPEN_ABOUT_DIALOG,
        DELETE_ALL_SPECIAL_PAGES,
        DELETE_ALL_ANNOTATIONS,
        DELETE_ALL_CBW_SENTENCES,
        ADD_ANNOTATION,
        OPEN_CBR_SUMMARY_DIALOG,
        SHOW_ADDITIONAL_FEATURES,
        NAVIGATION,
        SHOW_PAGE,
        GO_TO_PAGE,
        SHOW_DIALOG_DEFERRED,
        SHOW_POPUP,
        SCAN,
        FLYOUT,
        SHOW_IMAGES,
        TROUBLESHOOTING,
        CWIS_PAGE,
        LAUNCH_STANDALONE_APP,
        RESET_TO_USER_DEFAULTS,
        BACK_COVER_PAPER,
        PSA_OK_BUTTON,
        PSA_CANCEL_BUTTON,
        LAUNCH_SQUADRON_DIALOG,
        AUTO_SELECT_PAPER,
        SELECT_FOLDER,
        CLOSE_PRESET_POPUP,
        SCAN_BUTTON,
        PRINT_BUTTON,
        SAVE_SCAN_OR_PRINT_SETTINGS,
        CLOSE_SAVE_THESE_SETTINGS_DIALOG,
        OK_OUT_OF_PARENT_DIALOG,
        OPEN_SAVE_PRESET_DIALOG,
        PERSONALIZATION_BUTTON,
        PSA_OK_FROM_ONE_TOUCH_AL,
        CLOSE_SAVED_SETTINGS_FLYOUT,
        COMMIT_NEW_CUSTOM_SIZE,
        DEVICE_STATUS
        }
}
