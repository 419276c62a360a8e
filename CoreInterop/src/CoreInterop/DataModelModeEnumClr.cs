namespace CoreInterop
{
    public enum DataModelModeEnumClr
    {
        /// <summary>
        /// Device is 2 and document is 1; native code depends on these numbers.
        /// </summary>
        DM_MODE_DEVICE = 2,
        DM_MODE_DOCUMENT = 1,
        // Modes that callers use and nothing above declares.
        ExtensionForDataManipulationAndValueModificationDataModelModeClr = 3,
        READ_ONLY = 4,
        InitializeEditableModel = 5
    }
}
