/*
 * Reads a list-of-options feature as a list of ValueEnum values. Its overloads substitute a caller
 * default when the value is not specified, or also when it is not supported if the caller chooses
 * the policy; otherwise they fill in E_ASSERT_IF_UNSUPPORTED. A specified value is returned as is,
 * even if null or empty. Counting and deleting items come from ListOfValuesRefClr.
 */
namespace CoreInterop
{
    public partial class ListOfOptionsFeatureRefClr : ListOfValuesRefClr
    {
        /// <summary>
        /// This field is private, so it is separate from the same-named field in
        /// ListOfValuesRefClr, and the base methods use their own.
        /// </summary>
        private unsafe ListOfValuesRef* m_roListOfValuesRef;

        public System.Collections.Generic.List<ObbeNo.DataModelIdsClr.ValueEnum> GetCurrentListOfOptionsValue(System.Collections.Generic.List<ObbeNo.DataModelIdsClr.ValueEnum> oDefaultIfUnspecifiedOrUnsupported, FeatureRefClr.UnsupportedFeatureAssertEnumClr eAssertionPolicy)
        {
            bool rfIsSpecifiedOrSupported = false;
            System.Collections.Generic.List<ObbeNo.DataModelIdsClr.ValueEnum> result = GetCurrentListOfOptionsValue(ref rfIsSpecifiedOrSupported, eAssertionPolicy);
            if (!rfIsSpecifiedOrSupported)
                return oDefaultIfUnspecifiedOrUnsupported;
            return result;
        }

        public System.Collections.Generic.List<ObbeNo.DataModelIdsClr.ValueEnum> GetCurrentListOfOptionsValue(System.Collections.Generic.List<ObbeNo.DataModelIdsClr.ValueEnum> oDefaultIfUnspecified)
        {
            bool rfIsSpecified = false;
            System.Collections.Generic.List<ObbeNo.DataModelIdsClr.ValueEnum> result = GetCurrentListOfOptionsValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
            return rfIsSpecified ? result : oDefaultIfUnspecified;
        }

        public System.Collections.Generic.List<ObbeNo.DataModelIdsClr.ValueEnum> GetCurrentListOfOptionsValue(ref bool rfIsSpecified)
        {
            return GetCurrentListOfOptionsValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        /// <summary>
        /// Only the base disposal runs here.
        /// </summary>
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
