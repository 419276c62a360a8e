namespace CoreInterop
{
    /// <summary>
    /// Numbers are not in declaration order and must match native values.
    /// </summary>
    public enum ExplorerContextClr
    {
        ADMIN_DEFAULTS_CONTEXT = 0,
        APP_DEFAULTS_CONTEXT = 2,
        EXPLORER_APP_DEFAULTS_CONTEXT = 3,
        USER_DEFAULTS_CONTEXT = 1,
        // Names that callers use for the contexts above; each takes that context's number.
        kAdministratorContext = ADMIN_DEFAULTS_CONTEXT,
        kUserContext = USER_DEFAULTS_CONTEXT,
        kAppContext = APP_DEFAULTS_CONTEXT,
        // Contexts that callers use and nothing above declares.
        kAdminContext = 4,
        Eccp_AL_ONLY_FROM_OPTIONS_DIALOG = 5,
        Eccp_AL_ONLY_FROM_ADVANCED_OPTIONS_DIALOG = 6
    }
}
