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
        USER_DEFAULTS_CONTEXT = 1
    }
}
