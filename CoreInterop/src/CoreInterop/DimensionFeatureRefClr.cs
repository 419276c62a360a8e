/*
 * Adds overloads for reading a dimension feature as DimensionClr that supply
 * E_ASSERT_IF_UNSUPPORTED as the assertion policy and pass everything else through unchanged. The
 * current value can be read with a caller default or a ref flag, while the default and
 * factory-default values are read only with a ref flag.
 */
namespace CoreInterop
{
    public partial class DimensionFeatureRefClr : FeatureRefClr
    {
        private unsafe DimensionFeatureRef* m_roDimensionFeatureRef;

        public DimensionClr GetCurrentDimensionValue(DimensionClr oDefaultIfUnspecified)
        {
            // No flag is tested here: the caller's default is forwarded straight to the
            // policy-taking overload.
            return GetCurrentDimensionValue(oDefaultIfUnspecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public DimensionClr GetCurrentDimensionValue(ref bool rfIsSpecified)
        {
            return GetCurrentDimensionValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public DimensionClr GetDefaultDimensionValue(ref bool rfIsSpecified)
        {
            return GetDefaultDimensionValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public DimensionClr GetFactoryDefaultDimensionValue(ref bool rfIsSpecified)
        {
            return GetFactoryDefaultDimensionValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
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
