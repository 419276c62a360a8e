namespace CoreInterop
{
    public enum DataModelModeEnumClr
    {
        /// <summary>
        /// Device is 2 and document is 1; native code depends on these numbers.
        /// </summary>
        DM_MODE_DEVICE = 2,
        DM_MODE_DOCUMENT = 1
    }
}
