namespace ObbeNo
{
    public class FeatureServicesEnumsClr
    {
        /// <summary>
        /// Values are explicit. SETTINGS_TEMP (23010) is declared before SETTINGS_PRESETS (23009),
        /// so declaration order is not numeric order.
        /// </summary>
        public enum SettingsEnum
        {
            SETTINGS_ANY = 23001,
            SETTINGS_CURRENT = 23002,
            SETTINGS_DEFAULT = 23003,
            SETTINGS_CAPABILITIES = 23004,
            SETTINGS_SUPPLEMENTAL_DEFAULT = 23005,
            SETTINGS_PRINTER_DEFAULT = 23006,
            SETTINGS_CBRS = 23007,
            SETTINGS_FOR_EXPORT = 23008,
            SETTINGS_TEMP = 23010,
            SETTINGS_PRESETS = 23009,
            SETTINGS_NO_MORE_SETTINGS = 23011,
            // Name that callers use for a member above; it takes that member's number.
            E_FI_SETTINGS_ACTIVE = SETTINGS_CURRENT
        }
        /// <summary>
        /// Result codes start at 301. FS_NO_MORE_APPLY_CHANGES_ENUMS holds the highest value.
        /// </summary>
        public enum ApplyChangesResultEnum
		{
			FS_APPLY_SUCCESS = 301,
			FS_APPLY_FAILED_OBREFEN_PUBLIC_DOC_SETTINGS_OVERFLOW = 302,
			FS_APPLY_FAILED_DATAMODEL_ATTRIBUTEBYTES_OVERFLOW = 303,
			// Results that callers use and nothing above declares; the marker below moved up past them.
			ACTION_FAILED = 304,
			DATA_MODEL_APPLY_CHANGES_RESULT_UNKNOWN = 305,
			FS_NO_MORE_APPLY_CHANGES_ENUMS = 306,
			// Names that callers use for members above; each takes that member's number.
			ApplyChangesResult_Success = FS_APPLY_SUCCESS,
			DATA_MODEL_APPLY_CHANGES_RESULT_PRINT_TICKET_OVERFLOW_0 = FS_APPLY_FAILED_OBREFEN_PUBLIC_DOC_SETTINGS_OVERFLOW,
			DATA_MODEL_APPLY_CHANGES_RESULT_PRINT_TICKET_OVERFLOW_1 = FS_APPLY_FAILED_DATAMODEL_ATTRIBUTEBYTES_OVERFLOW
		}
	}

}
