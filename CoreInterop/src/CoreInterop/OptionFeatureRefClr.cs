/*
 * Reads option features as ValueEnum values: current, default, factory default and job-level
 * current. Each overload without a policy passes E_ASSERT_IF_UNSUPPORTED. It also wraps the
 * supported-value list, where Set and Merge share one call and differ only by a flag, and it looks
 * up or creates a ValueEnum from a string.
 */
namespace CoreInterop
{
    public partial class OptionFeatureRefClr : FeatureRefClr
    {
        private unsafe OptionFeatureRef* m_roOptionFeatureRef;

        public ObbeNo.DataModelIdsClr.ValueEnum GetCurrentOptionValue(ObbeNo.DataModelIdsClr.ValueEnum eDefaultIfUnspecified)
        {
            // No flag is tested here: the caller's default is forwarded straight to the
            // policy-taking overload.
            return GetCurrentOptionValue(eDefaultIfUnspecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public ObbeNo.DataModelIdsClr.ValueEnum GetCurrentOptionValue(ref bool rfIsSpecified)
        {
            return GetCurrentOptionValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public ObbeNo.DataModelIdsClr.ValueEnum GetDefaultOptionValue(ref bool rfIsSpecified)
        {
            return GetDefaultOptionValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public ObbeNo.DataModelIdsClr.ValueEnum GetFactoryDefaultOptionValue(ref bool rfIsSpecified)
        {
            return GetFactoryDefaultOptionValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public ObbeNo.DataModelIdsClr.ValueEnum GetJobLevelCurrentOptionValue(ref bool rfIsSpecified)
        {
            // This reads the job-level current value and follows the same ref-flag pattern as the
            // other reads.
            return GetJobLevelCurrentOptionValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public void SetSupportedOptionValues(System.Collections.Generic.List<ObbeNo.DataModelIdsClr.ValueEnum> value)
        {
            // Set and Merge differ only in the flag passed to AddSupportedOptionValues: false for
            // Set, true for Merge.
            AddSupportedOptionValues(value, false);
        }

        public void MergeSupportedOptionValues(System.Collections.Generic.List<ObbeNo.DataModelIdsClr.ValueEnum> value)
        {
            AddSupportedOptionValues(value, true);
        }

        public ObbeNo.DataModelIdsClr.ValueEnum GetOrCreateValueEnumFromString(string sValue)
        {
            // Calls the two-argument form with null as its second argument.
            return GetOrCreateValueEnumFromString(sValue, null);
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
