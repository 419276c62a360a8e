/*
 * Adds overloads for reading a date-time feature as UtcTimeClr that supply E_ASSERT_IF_UNSUPPORTED
 * as the assertion policy and pass everything else through unchanged. The current value can be
 * read with a caller default or a ref flag, while the default and factory-default values are read
 * only with a ref flag.
 */
namespace CoreInterop
{
    public partial class DateTimeFeatureRefClr : FeatureRefClr
    {
        private unsafe DateTimeFeatureRef* m_roDateTimeFeatureRef;

        public UtcTimeClr GetCurrentDateTimeValue(UtcTimeClr oDefaultIfUnspecified)
        {
            // Unlike the byte overloads, no flag is tested here: the default goes straight to the
            // policy-taking overload.
            return GetCurrentDateTimeValue(oDefaultIfUnspecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public UtcTimeClr GetCurrentDateTimeValue(ref bool rfIsSpecified)
        {
            return GetCurrentDateTimeValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public UtcTimeClr GetDefaultDateTimeValue(ref bool rfIsSpecified)
        {
            return GetDefaultDateTimeValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public UtcTimeClr GetFactoryDefaultDateTimeValue(ref bool rfIsSpecified)
        {
            return GetFactoryDefaultDateTimeValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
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
