/*
 * Caches one byte-array feature of the data model: current, default and factory default values, a
 * pair giving the supported range, and the supported characters. Arrays are cloned wherever they
 * cross the class boundary, in getters and in the setter, so callers and the cache never share
 * one. Getters refresh a dirty cache through the base class before copying, and the protected
 * overrides load the fields from the feature reference. The current value can also be read and
 * written as UTF-8 text, which goes through the same byte-array property.
 */
using System;
using System.Runtime.InteropServices;

namespace CoreInterop
{
    public class BytesObservedFeatureClr : ObservedFeatureClr
    {

        private BytesFeatureRefClr m_hoBytesFeatureRefClr;
        private Byte[] m_currentValue;
        private Byte[] m_defaultValue;
        private Byte[] m_factoryDefaultValue;
        /// <summary>
        /// Starts null, since the constructor leaves it unset, and stays null until the range is
        /// first loaded or set.
        /// </summary>
        private Tuple<int, int> m_supportedValuesCapabilities;
        private String m_supportedCharacters;

        public BytesObservedFeatureClr(IFeatureServicesClr hoFeatureServices, ObservedFeatureNotificationCoordinatorClr hoObservedFeatureNotificationCoordinatorClr, BytesFeatureRefClr hoBytesFeatureRefClr)
            : base(hoFeatureServices, hoObservedFeatureNotificationCoordinatorClr, hoBytesFeatureRefClr)
        {

            m_hoBytesFeatureRefClr = hoBytesFeatureRefClr;
            // The arrays start empty rather than null, so a getter that finds a clean cache can
            // still clone them.
            m_currentValue = new Byte[0];
            m_defaultValue = new Byte[0];
            m_factoryDefaultValue = new Byte[0];
            m_supportedCharacters = "";
        }


        private void FinalizeMembers()
        {

        }

        public Byte[] CurrentValue
        {
            get
            {

                if (IsCurrentValueCacheDirty)
                {
                    GetCurrentValueFromDataModelAndUpdateDirtyFlag();
                }

                // The caller gets a clone, so changing the returned array cannot alter the cache.
                var copyOfValue = (Byte[])m_currentValue.Clone();
                GC.KeepAlive(this);
                return copyOfValue;
            }
            set
            {
                var _ = IsSupported;
                if (IsSupported)
                {
                    // Unchanged means a clean cache and equal bytes by content; e.g. with {1,2}
                    // cached and specified, setting a new array {1,2} does nothing, while setting
                    // {1,3} stores a copy, writes the data model and notifies.
                    var aByteArraysAreTheSame = !IsCurrentValueCacheDirty && m_currentValue != null && BytesFeatureRefClr.ByteArraysEqual(m_currentValue, value);
                    if (!aByteArraysAreTheSame || m_fIsSpecified == false)
                    {
                        // A null value is cached as no bytes, as the data model stores it. The copy
                        // keeps later changes to the caller's array out of the cache.
                        m_currentValue = (Byte[])(value ?? new Byte[0]).Clone();
                        m_fIsSpecified = true;
                        m_hoBytesFeatureRefClr.SetCurrentBytesValue(value);
                        OnSetCurrentValueInDataModel();
                    }
                }
            }
        }
        public Byte[] DefaultValue
        {
            get
            {

                if (IsDefaultValueCacheDirty)
                {
                    GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
                }

                var copyOfValue = (Byte[])m_defaultValue.Clone();
                GC.KeepAlive(this);
                return copyOfValue;
            }
        }
        public Byte[] FactoryDefaultValue
        {
            get
            {

                if (IsDefaultValueCacheDirty)
                {
                    GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
                }

                var copyOfValue = (Byte[])m_factoryDefaultValue.Clone();
                GC.KeepAlive(this);
                return copyOfValue;
            }
        }
        public Tuple<int, int> SupportedValuesCapabilities
        {
            get
            {

                // A null field means the range was never read, so it is loaded even when the cache
                // is not marked dirty.
                if (IsSupportedValuesCacheDirty || m_supportedValuesCapabilities == null)
                {
                    GetSupportedValuesFromDataModelAndUpdateDirtyFlag();
                }

                // Tuple is immutable and holds two ints, so a fresh tuple with the same items is a
                // complete copy for the caller.
                var copyOfValue = new Tuple<int, int>(m_supportedValuesCapabilities.Item1, m_supportedValuesCapabilities.Item2);

                GC.KeepAlive(this);
                return copyOfValue;
            }
            set
            {
                // Tuple declares no == operator, so this compares references: only the very
                // instance already cached counts as unchanged, and any other tuple is stored and
                // written.
                var aTupleWithTheSameContentsExists = !IsSupportedValuesCacheDirty && m_supportedValuesCapabilities != null && m_supportedValuesCapabilities == value;
                if (!aTupleWithTheSameContentsExists)
                {
                    m_supportedValuesCapabilities = new Tuple<int, int>(value.Item1, value.Item2);
                    m_hoBytesFeatureRefClr.SetSupportedValueRangeForBytes(value);
                    OnSetSupportedValuesInDataModel();
                }
            }
        }
        public String SupportedCharacters
        {
            get
            {

                // No cache check here: every read goes to the data model, and the field only keeps
                // the last result.
                m_supportedCharacters = m_hoBytesFeatureRefClr.GetSupportedCharacters();

                GC.KeepAlive(this);
                return m_supportedCharacters;
            }
        }

        protected override void GetCurrentValueFromDataModel()
        {
            var hoBytesFeatureRefClr = m_hoBytesFeatureRefClr;

            m_currentValue = hoBytesFeatureRefClr.GetCurrentBytesValue(ref m_fIsSpecified);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Loads the default and, unless factory defaults are active (then it equals the default),
        /// the factory default.
        /// </summary>
        protected override void GetDefaultValuesFromDataModel()
        {
            m_defaultValue = m_hoBytesFeatureRefClr.GetDefaultBytesValue(ref m_fIsSpecifiedDefaultValue);
            if (m_hoBytesFeatureRefClr.AreFactoryDefaultsActive())
            {
                // Cloned so the default and factory default fields never share one array.
                m_factoryDefaultValue = (Byte[])m_defaultValue.Clone();
                m_fIsSpecifiedFactoryDefaultValue = m_fIsSpecifiedDefaultValue;
            }
            else
            {
                m_factoryDefaultValue = m_hoBytesFeatureRefClr.GetFactoryDefaultBytesValue(ref m_fIsSpecifiedFactoryDefaultValue);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// The current value read and written as UTF-8 text.
        /// </summary>
        public String CurrentValueAsStringFromUtf8Buffer
        {
            get { return System.Text.Encoding.UTF8.GetString(CurrentValue); }
            // A null string is written as zero bytes; e.g. "ab" becomes the two bytes 0x61 0x62,
            // which then pass through the CurrentValue setter's equality check and copy.
            set { CurrentValue = System.Text.Encoding.UTF8.GetBytes(value ?? ""); }
        }

        public String DefaultValueAsStringFromUtf8Buffer
        {
            get { return System.Text.Encoding.UTF8.GetString(DefaultValue); }
        }


        protected override void AssertCurrentValueCacheIsNotStale()
        {

        }
        protected override void AssertDefaultValueCacheIsNotStale()
        {

        }

        protected override void GetSupportedValuesFromDataModel()
        {
            m_supportedValuesCapabilities = m_hoBytesFeatureRefClr.GetSupportedValueRangeForBytes();

            GC.KeepAlive(this);
        }

        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
        protected override void Dispose(Boolean disposing)
        {
            // Own members are released first and the finally still reaches the base disposal; the
            // finalizer path goes to the base only.
            if (disposing)
            {
                try
                {
                    FinalizeMembers();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

    }
}
