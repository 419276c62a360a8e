namespace VersionAndDate
{
    public class VersionAndDate
    {
        public static string XVERSION_NUM_STRING
        {
            // The appended (char)(0) adds a terminating NUL, so Length is one more than the
            // visible text.
            get { return "6, 71, 11, 0" + (char)(0); }
        }

        public static string XVERSION_COMPANY_NAME
        {
            get { return "Obrefen Corporation" + (char)(0); }
        }

        public static string XPRINTER_DRIVER_STRING
        {
            get { return "Obrefen V4 Print Driver" + (char)(0); }
        }

        public static string XVERSION_COPYRIGHT
        {
            // Returns a string holding only the NUL character, length 1, not an empty string.
            get { return "" + (char)(0); }
        }

        public static string XVERSION_COPYRIGHT_STRING
        {
            get { return "Copyright (c) 2000-2013 Obrefen Corporation" + (char)(0); }
        }

        public static string XVERSION_TRADEMARK_STRING
        {
            get { return "" + (char)(0); }
        }

        public static string XREGISTRY_DATA_VER_NAME
        {
            get { return "V6.0"; }
        }

        public static string XABOUT_BOX_COPYRIGHT_CURRENT_YEAR_STRING
        {
            get { return "2013"; }
        }

        public static string XABOUT_BOX_COPYRIGHT_YEARS_STRING
        {
            get { return "2000-2013"; } 
        }

        public static string XABOUT_BOX_VERSION_STRING
        {
            // Joins three literals with no separator, so the version number runs straight into the
            // following text.
            get { return "6.71.11.0" + "V " + "2013.12.11"; }
        }

        public static string XABOUT_BOX_VERSION_WO_DATE_STRING
        {
            get { return "6.71.11.0"; }
        }

        #region IMPLEMENTATION

        public static string XVERSION_PLATFORM_VERSION_STRING_RES
        {
            get { return "2.0" + (char)(0); }
        }

        /// <summary>
        /// Unlike the other members this property is instance-level and needs a VersionAndDate
        /// object. It returns the same text as the _RES property without the trailing NUL.
        /// </summary>
        public string XVERSION_PLATFORM_VERSION_STRING
        {
            get { return "2.0"; }
        }

        #endregion
    }
}
