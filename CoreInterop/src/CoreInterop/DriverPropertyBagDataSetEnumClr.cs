namespace CoreInterop
{
    public enum DriverPropertyBagDataSetEnumClr
    {
        /// <summary>
        /// 1 skips capability and constraint data; 0 imports everything.
        /// </summary>
        IGNORE_XCAP_AND_CONSTRAINTS_IN_DRIVER_PROPERTY_BAG = 1,
        IMPORT_ALL_DRIVER_PROPERTY_BAG_DATA = 0,
        // Data sets that callers use and nothing above declares.
        VoyagerDriverPropertyBagDataSetClr = 2,
        DEFAULT = 3,
        PollerDataModelPlusProductMimicDataModel = 4
    }
}
