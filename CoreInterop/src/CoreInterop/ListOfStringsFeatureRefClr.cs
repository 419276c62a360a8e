/*
 * Reads a list-of-strings feature as a List<string>. Overloads taking a default return it when the
 * flag stays false, and overloads without a policy pass E_ASSERT_IF_UNSUPPORTED. A specified value
 * is returned as is, even if it is null or empty. The default and factory-default lists are read
 * only through the ref-flag form. Counting and deleting items come from ListOfValuesRefClr.
 */
namespace CoreInterop
{
    public partial class ListOfStringsFeatureRefClr : ListOfValuesRefClr
    {
        /// <summary>
        /// This field is private, so it is separate from the same-named field in
        /// ListOfValuesRefClr, and the base methods use their own.
        /// </summary>
        private unsafe ListOfValuesRef* m_roListOfValuesRef;

        public System.Collections.Generic.List<string> GetCurrentListOfStringsValue(System.Collections.Generic.List<string> oDefaultIfUnspecifiedOrUnsupported, FeatureRefClr.UnsupportedFeatureAssertEnumClr eAssertionPolicy)
        {
            // With a caller-chosen policy, a false flag means unspecified or unsupported, and both
            // cases return the caller's list.
            bool rfIsSpecifiedOrSupported = false;
            System.Collections.Generic.List<string> result = GetCurrentListOfStringsValue(ref rfIsSpecifiedOrSupported, eAssertionPolicy);
            if (!rfIsSpecifiedOrSupported)
                return oDefaultIfUnspecifiedOrUnsupported;
            return result;
        }

        public System.Collections.Generic.List<string> GetCurrentListOfStringsValue(System.Collections.Generic.List<string> oDefaultIfUnspecified)
        {
            bool rfIsSpecified = false;
            System.Collections.Generic.List<string> result = GetCurrentListOfStringsValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
            return rfIsSpecified ? result : oDefaultIfUnspecified;
        }

        public System.Collections.Generic.List<string> GetCurrentListOfStringsValue(ref bool rfIsSpecified)
        {
            return GetCurrentListOfStringsValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        /// <summary>
        /// Callers must test rfIsSpecified themselves, because no default is substituted here.
        /// </summary>
        public System.Collections.Generic.List<string> GetDefaultListOfStringsValue(ref bool rfIsSpecified)
        {
            return GetDefaultListOfStringsValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public System.Collections.Generic.List<string> GetFactoryDefaultListOfStringsValue(ref bool rfIsSpecified)
        {
            return GetFactoryDefaultListOfStringsValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        protected override void Dispose(bool disposeManagedCode)
        {
            try
            {
            }
            finally
            {
                base.Dispose(disposeManagedCode);
            }
        }
    }
}
