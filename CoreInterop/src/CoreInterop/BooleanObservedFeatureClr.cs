/*
 * Caches one boolean feature of the data model for managed callers, holding its current, default
 * and factory default values. Getters read the cached field, first asking the base class to
 * refresh it when its dirty flag is set; the protected overrides below copy the data model's
 * values into the fields. The CurrentValue setter updates the cache first, then writes the data
 * model through the feature reference and signals the change to the base class.
 */
using System;

namespace CoreInterop
{
    public class BooleanObservedFeatureClr : ObservedFeatureClr
    {

        private BooleanFeatureRefClr m_hoBooleanFeatureRefClr;
        private Boolean m_currentValue;
        private Boolean m_defaultValue;
        private Boolean m_factoryDefaultValue;

        /// <summary>
        /// All three cached values start as false; whether a getter returns that or a value read
        /// from the data model depends on the base class's dirty flags.
        /// </summary>
        public BooleanObservedFeatureClr(IFeatureServicesClr hoFeatureServices, ObservedFeatureNotificationCoordinatorClr hoObservedFeatureNotificationCoordinatorClr, BooleanFeatureRefClr hoBooleanFeatureRefClr)
            : base(hoFeatureServices, hoObservedFeatureNotificationCoordinatorClr, hoBooleanFeatureRefClr)
        {

            m_hoBooleanFeatureRefClr = hoBooleanFeatureRefClr;
            m_currentValue = false;
            m_defaultValue = false;
            m_factoryDefaultValue = false;
        }


        private void FinalizeMembers()
        {

        }

        public bool CurrentValue
        {
            get
            {

                if (IsCurrentValueCacheDirty)
                {
                    GetCurrentValueFromDataModelAndUpdateDirtyFlag();
                }
                return m_currentValue;
            }
            set
            {
                var _ = IsSupported;
                if (IsSupported)
                {
                    // A write happens when the cache is dirty, the value differs, or no value was
                    // specified yet; e.g. with a clean cache holding true and specified, setting
                    // true does nothing, while setting false stores false, marks it specified,
                    // writes false to the data model and notifies.
                    if (IsCurrentValueCacheDirty || m_currentValue != value || m_fIsSpecified == false)
                    {
                        m_currentValue = value;
                        m_fIsSpecified = true;
                        m_hoBooleanFeatureRefClr.SetCurrentBooleanValue(value);
                        OnSetCurrentValueInDataModel();
                    }
                }
            }
        }
        public bool DefaultValue
        {
            get
            {

                if (IsDefaultValueCacheDirty)
                {
                    GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
                }

                return m_defaultValue;
            }
        }
        public bool FactoryDefaultValue
        {
            get
            {

                if (IsDefaultValueCacheDirty)
                {
                    GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
                }

                return m_factoryDefaultValue;
            }
        }

        protected override void GetCurrentValueFromDataModel()
        {
            var hoBooleanFeatureRefClr = m_hoBooleanFeatureRefClr;

            // Through m_fIsSpecified the data model also reports whether a current value is set at
            // all.
            m_currentValue = hoBooleanFeatureRefClr.GetCurrentBooleanValue(ref m_fIsSpecified);

            // Keeps this instance reachable until the call above returns, so the garbage collector
            // cannot reclaim it during the data-model read.
            GC.KeepAlive(this);
        }
        protected override void GetDefaultValuesFromDataModel()
        {
            var hoBooleanFeatureRefClr = m_hoBooleanFeatureRefClr;

            m_defaultValue = hoBooleanFeatureRefClr.GetDefaultBooleanValue(ref m_fIsSpecifiedDefaultValue);
            // With factory defaults active, the factory default is the default, so it is copied
            // together with its specified flag instead of being read a second time.
            if (m_hoBooleanFeatureRefClr.AreFactoryDefaultsActive())
            {
                m_factoryDefaultValue = m_defaultValue;
                m_fIsSpecifiedFactoryDefaultValue = m_fIsSpecifiedDefaultValue;
            }
            else
            {
                var h1oBooleanFeatureRefClr = m_hoBooleanFeatureRefClr;
                m_factoryDefaultValue = h1oBooleanFeatureRefClr.GetFactoryDefaultBooleanValue(ref m_fIsSpecifiedFactoryDefaultValue);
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

        }



        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
        protected override void Dispose(Boolean disposing)
        {
            // Only an explicit dispose frees this class's members, and the finally still runs the
            // base disposal if that throws; a finalizer-driven call goes straight to the base.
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
