/*
 * Reads byte-array feature values, with convenience overloads that fill in the assertion policy or
 * swap in a caller default. Each default-taking overload calls the ref-flag overload and returns
 * the caller's default when the flag comes back false. A specified value is passed through as is,
 * even if it is null or empty. Overloads without a policy pass E_ASSERT_IF_UNSUPPORTED. The same
 * pattern covers the raw bytes and the string form, and ByteArraysEqual compares two arrays by
 * content.
 */
namespace CoreInterop
{
    public partial class BytesFeatureRefClr : FeatureRefClr
    {
        private unsafe BytesFeatureRef* m_roBytesFeatureRef;

        public byte[] GetCurrentBytesValue(byte[] arrbDefaultIfUnspecifiedOrUnsupported, FeatureRefClr.UnsupportedFeatureAssertEnumClr eAssertionPolicy)
        {
            // The flag starts false, so if the called overload leaves it unset the caller's
            // default is returned. Here the flag covers both unspecified and unsupported, because
            // the caller chooses the policy.
            bool rfIsSpecifiedOrSupported = false;
            byte[] result = GetCurrentBytesValue(ref rfIsSpecifiedOrSupported, eAssertionPolicy);
            if (!rfIsSpecifiedOrSupported)
                return arrbDefaultIfUnspecifiedOrUnsupported;
            return result;
        }

        public byte[] GetCurrentBytesValue(byte[] arrbDefaultIfUnspecified)
        {
            // Works like the overload above with the policy fixed to E_ASSERT_IF_UNSUPPORTED, and
            // a specified value wins even when it is null.
            bool rfIsSpecified = false;
            byte[] result = GetCurrentBytesValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
            return rfIsSpecified ? result : arrbDefaultIfUnspecified;
        }

        /// <summary>
        /// Leaves the flag for the caller to test instead of substituting a default.
        /// </summary>
        public byte[] GetCurrentBytesValue(ref bool rfIsSpecified)
        {
            return GetCurrentBytesValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        /// <summary>
        /// String counterpart of the byte overloads above: the default is returned whenever the
        /// flag stays false.
        /// </summary>
        public string GetCurrentBytesValueAsStringFromUtf8Buffer(string sDefaultIfUnspecifiedOrUnsupported, FeatureRefClr.UnsupportedFeatureAssertEnumClr eAssertionPolicy)
        {
            bool rfIsSpecifiedOrSupported = false;
            string result = GetCurrentBytesValueAsStringFromUtf8Buffer(ref rfIsSpecifiedOrSupported, eAssertionPolicy);
            if (!rfIsSpecifiedOrSupported)
                return sDefaultIfUnspecifiedOrUnsupported;
            return result;
        }

        public string GetCurrentBytesValueAsStringFromUtf8Buffer(string sDefaultIfUnspecified)
        {
            bool rfIsSpecified = false;
            string result = GetCurrentBytesValueAsStringFromUtf8Buffer(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
            return rfIsSpecified ? result : sDefaultIfUnspecified;
        }

        public string GetCurrentBytesValueAsStringFromUtf8Buffer(ref bool rfIsSpecified)
        {
            return GetCurrentBytesValueAsStringFromUtf8Buffer(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        /// <summary>
        /// Default and factory-default reads offer only the ref-flag form, so callers must check
        /// rfIsSpecified themselves.
        /// </summary>
        public byte[] GetDefaultBytesValue(ref bool rfIsSpecified)
        {
            return GetDefaultBytesValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public byte[] GetFactoryDefaultBytesValue(ref bool rfIsSpecified)
        {
            return GetFactoryDefaultBytesValue(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        public string GetDefaultBytesValueAsStringFromUtf8Buffer(ref bool rfIsSpecified)
        {
            return GetDefaultBytesValueAsStringFromUtf8Buffer(ref rfIsSpecified, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_ASSERT_IF_UNSUPPORTED);
        }

        /// <summary>
        /// Compares by content. The same reference, including both null, is equal; exactly one null
        /// is unequal; then lengths are compared, then bytes in order, stopping at the first
        /// mismatch. Example: {1,2,3} and {1,2,4} fail at index 2, and null against an empty array
        /// returns false.
        /// </summary>
        public static bool ByteArraysEqual(byte[] a1, byte[] a2)
        {
            if (a1 == a2)
                return true;	// Handles nulls & literally being the same array.

            if ((a1 == null) || (a2 == null))
                return false;

            // Length is never negative, so the uint casts lose nothing.
            uint n = (uint)a1.Length;

            if ((uint)a2.Length != n)
                return false;

            for (uint i = 0; i < n; ++i)
            {
                if (a1[i] != a2[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Base disposal runs from finally, so it still happens if anything in the try block
        /// throws.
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
