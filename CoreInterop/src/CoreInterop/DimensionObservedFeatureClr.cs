/*
 * Caches one dimension feature of the data model: current, default and factory default
 * DimensionClr values plus a pair giving the supported range. This object owns every cached
 * instance and both items of the range pair; getters return fresh copies, setters cache copies of
 * what they are given, and every path that replaces a cached instance disposes the old one. The
 * base class's dirty flags decide when getters reload through the protected overrides, and
 * explicit disposal releases all owned instances through FinalizeMembers.
 */
using System;

namespace CoreInterop
{
    public class DimensionObservedFeatureClr : ObservedFeatureClr
    {

        private DimensionFeatureRefClr m_hoDimensionFeatureRefClr;
        private DimensionClr m_currentValue;
        private DimensionClr m_defaultValue;
        private DimensionClr m_factoryDefaultValue;
        /// <summary>
        /// Null until the range is first loaded or set; both of its items belong to this object and
        /// are disposed whenever the pair is replaced.
        /// </summary>
        private Tuple<DimensionClr, DimensionClr> m_supportedValuesCapabilities;

        public DimensionObservedFeatureClr(IFeatureServicesClr hoFeatureServices, ObservedFeatureNotificationCoordinatorClr hoObservedFeatureNotificationCoordinatorClr, DimensionFeatureRefClr hoDimensionFeatureRefClr)
            : base(hoFeatureServices, hoObservedFeatureNotificationCoordinatorClr, hoDimensionFeatureRefClr)
        {

            m_hoDimensionFeatureRefClr = hoDimensionFeatureRefClr;
            m_currentValue = new DimensionClr();
            m_defaultValue = new DimensionClr();
            m_factoryDefaultValue = new DimensionClr();
        }


        private void FinalizeMembers()
        {


            var hDimensionClrPointerToFinalize = m_currentValue;
            if (null != hDimensionClrPointerToFinalize)
            {
                hDimensionClrPointerToFinalize.Dispose();
                m_currentValue = null;
            }


            hDimensionClrPointerToFinalize = m_factoryDefaultValue;
            if (null != hDimensionClrPointerToFinalize)
            {
                hDimensionClrPointerToFinalize.Dispose();
                m_factoryDefaultValue = null;
            }

            hDimensionClrPointerToFinalize = m_defaultValue;
            if (null != hDimensionClrPointerToFinalize)
            {
                hDimensionClrPointerToFinalize.Dispose();
                m_defaultValue = null;
            }


            // Both ends of the range are owned copies, so each non-null item is disposed
            // separately.
            var tuple = m_supportedValuesCapabilities;
            if (tuple != null)
            {
                var item = tuple.Item1;
                if (item != null) item.Dispose();
                item = tuple.Item2;
                if (item != null) item.Dispose();
            }

            // Keeps this instance reachable until all the disposals above have finished.
            GC.KeepAlive(this);
        }

        public DimensionClr CurrentValue
        {
            get
            {

                if (IsCurrentValueCacheDirty)
                {
                    GetCurrentValueFromDataModelAndUpdateDirtyFlag();
                }
                // The caller receives and owns a copy; disposing it does not touch the cache.
                return new DimensionClr(m_currentValue);
            }
            set
            {

                var _ = IsSupported;
                if (IsSupported)
                {
                    // Equality is by DimensionClr.Equals, so a different instance with the same
                    // contents counts as unchanged when the cache is clean and the value is
                    // specified.
                    var aCurrentValueIsTheSame = !IsCurrentValueCacheDirty && m_currentValue != null && m_currentValue.Equals(value);
                    if (!aCurrentValueIsTheSame || m_fIsSpecified == false)
                    {

                        // The old cached instance is disposed before the copy replaces it, since
                        // this object owns it.
                        var hDimensionClrPointerToFinalize = m_currentValue;
                        if (null != hDimensionClrPointerToFinalize)
                        {
                            hDimensionClrPointerToFinalize.Dispose();
                        }

                        m_currentValue = new DimensionClr(value);
                        m_fIsSpecified = true;
                        // The caller's instance goes to the data model while the cache holds a
                        // separate copy, so the caller keeps ownership of value.
                        m_hoDimensionFeatureRefClr.SetCurrentDimensionValue(value);
                        OnSetCurrentValueInDataModel();
                    }
                }
            }
        }
        public DimensionClr DefaultValue
        {
            get
            {

                if (IsDefaultValueCacheDirty)
                {
                    GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
                }

                return new DimensionClr(m_defaultValue);
            }
        }
        public DimensionClr FactoryDefaultValue
        {
            get
            {

                if (IsDefaultValueCacheDirty)
                {
                    GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
                }

                return new DimensionClr(m_factoryDefaultValue);
            }
        }
        public Tuple<DimensionClr, DimensionClr> SupportedValuesCapabilities
        {
            get
            {

                // A null field means the range was never loaded, so it is read even when the cache
                // is not marked dirty.
                if (IsSupportedValuesCacheDirty || m_supportedValuesCapabilities == null)
                {
                    GetSupportedValuesFromDataModelAndUpdateDirtyFlag();
                }

                // Both items are copied so the caller can dispose the returned pair without
                // harming the cached one.
                var copyOfValue = new Tuple<DimensionClr, DimensionClr>(new DimensionClr(m_supportedValuesCapabilities.Item1), new DimensionClr(m_supportedValuesCapabilities.Item2));

                GC.KeepAlive(this);
                return copyOfValue;
            }
            set
            {
                // Tuple declares no == operator, so only the very instance already cached counts
                // as unchanged; any other pair, even with equal bounds, replaces the cache.
                var aTupleWithTheSameContentsExists = !IsSupportedValuesCacheDirty && m_supportedValuesCapabilities != null && m_supportedValuesCapabilities == value;
                if (!aTupleWithTheSameContentsExists)
                {
                    var tuple = m_supportedValuesCapabilities;
                    if (tuple != null)
                    {
                        var item = tuple.Item1;
                        if (item != null) item.Dispose();
                        item = tuple.Item2;
                        if (item != null) item.Dispose();
                    }

                    // The cache and the data model both get this newly copied pair, which this
                    // object owns from here on.
                    var aNewTuple = new Tuple<DimensionClr, DimensionClr>(new DimensionClr(value.Item1), new DimensionClr(value.Item2));
                    m_supportedValuesCapabilities = aNewTuple;
                    m_hoDimensionFeatureRefClr.SetSupportedValueRangeForDimension(aNewTuple);
                    OnSetSupportedValuesInDataModel();
                }
            }
        }

        protected override void GetCurrentValueFromDataModel()
        {
            var hoDimensionFeatureRefClr = m_hoDimensionFeatureRefClr;

            // Reads the new value first and disposes the old one only after the read has
            // succeeded.
            var aNewCurrentValue = hoDimensionFeatureRefClr.GetCurrentDimensionValue(ref m_fIsSpecified);
            if (null != m_currentValue) m_currentValue.Dispose();
            m_currentValue = aNewCurrentValue;

            GC.KeepAlive(this);
        }
        protected override void GetDefaultValuesFromDataModel()
        {
            var hoDimensionFeatureRefClr = m_hoDimensionFeatureRefClr;

            var aNewDefaultValue = hoDimensionFeatureRefClr.GetDefaultDimensionValue(ref m_fIsSpecifiedDefaultValue);
            if (null != m_defaultValue) m_defaultValue.Dispose();
            m_defaultValue = aNewDefaultValue;
            if (m_hoDimensionFeatureRefClr.AreFactoryDefaultsActive())
            {
                // Copied rather than shared, because the default and factory default fields are
                // disposed separately; one shared instance would be disposed twice.
                var aNewFactoryDefaultValue = new DimensionClr(m_defaultValue);
                if (null != m_factoryDefaultValue) m_factoryDefaultValue.Dispose();
                m_factoryDefaultValue = aNewFactoryDefaultValue;
                m_fIsSpecifiedFactoryDefaultValue = m_fIsSpecifiedDefaultValue;
            }
            else
            {
                var h1oDimensionFeatureRefClr = m_hoDimensionFeatureRefClr;
                var aNewFactoryDefaultValue = h1oDimensionFeatureRefClr.GetFactoryDefaultDimensionValue(ref m_fIsSpecifiedFactoryDefaultValue);
                if (null != m_factoryDefaultValue) m_factoryDefaultValue.Dispose();
                m_factoryDefaultValue = aNewFactoryDefaultValue;
            }

            GC.KeepAlive(this);
        }


        protected override void AssertCurrentValueCacheIsNotStale()
        {

        }
        protected override void AssertDefaultValueCacheIsNotStale()
        {

        }

        protected override void GetSupportedValuesFromDataModel()
        {
            // The new range is read before the old pair's items are disposed, so a failing read
            // keeps the old range intact.
            var aNewRange = m_hoDimensionFeatureRefClr.GetSupportedValueRangeForDimension();
            var tuple = m_supportedValuesCapabilities;
            if (tuple != null)
            {
                var item = tuple.Item1;
                if (item != null) item.Dispose();
                item = tuple.Item2;
                if (item != null) item.Dispose();
            }
            m_supportedValuesCapabilities = aNewRange;

            GC.KeepAlive(this);
        }


        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
        protected override void Dispose(Boolean disposing)
        {
            // Explicit disposal releases the owned dimensions before the base, which the finally
            // still reaches if one of them throws; the finalizer path disposes only the base.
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
