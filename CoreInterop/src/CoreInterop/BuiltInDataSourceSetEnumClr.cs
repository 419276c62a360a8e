/*
 * Numbers the built-in data source sets with explicit values from 5 through 14, each used once, so
 * no value depends on where its member sits.
 */
namespace CoreInterop
{
    public enum BuiltInDataSourceSetEnumClr
    {
        /// <summary>
        /// The members are out of numeric order, and sorting them would leave every value as it is.
        /// </summary>
        BUILT_IN_DATASOURCE_SET_DIRECT_PRINT_FOR_PSA = 10,
        BUILT_IN_DATASOURCE_SET_DIRECT_PRINT_FOR_V4_DRIVERS = 7,
        BUILT_IN_DATASOURCE_SET_OTHER_PSA_PRINT = 11,
        BUILT_IN_DATASOURCE_SET_PSA_PRINT_DEVICE_CAPABILITIES = 8,
        BUILT_IN_DATASOURCE_SET_PSA_UPC_PRINT_CONNECTOR = 9,
        BUILT_IN_DATASOURCE_SET_SCAN = 6,
        BUILT_IN_DATASOURCE_SET_TYPICAL = 5,
        // Sets that callers use and nothing above declares.
        PrintDialogExtensionBuiltInDataSourceSetClr = 12,
        ManagedCoreLibrary_TwoLayer_With_Application_and_Customer_AUX_Layers = 13,
        SecurePrintDesktopPlusCbrPlusMimic = 14
    }
}
