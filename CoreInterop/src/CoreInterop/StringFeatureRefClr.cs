/*
 * Adds overloads for reading a string feature that supply E_ASSERT_IF_UNSUPPORTED as the assertion
 * policy. The current value can be read with a caller default or a ref flag, while the default and
 * factory-default values are read only with a ref flag.
 */
namespace CoreInterop
{
    public partial class StringFeatureRefClr : FeatureRefClr
    {
        private unsafe StringFeatureRef* m_roStringFeatureRef;

        public string GetCurrentStringValue(string sDefaultIfUnspecified)
        {
            // No flag is tested here: the caller's default is forwarded straight to the
            // policy-taking overload.
            return GetCurrentStringValue(sDefaultIfUnspecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public string GetCurrentStringValue(ref bool rfIsSpecified)
        {
            return GetCurrentStringValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public string GetDefaultStringValue(ref bool rfIsSpecified)
        {
            return GetDefaultStringValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public string GetFactoryDefaultStringValue(ref bool rfIsSpecified)
        {
            return GetFactoryDefaultStringValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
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
