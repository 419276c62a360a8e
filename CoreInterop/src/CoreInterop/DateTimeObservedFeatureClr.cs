/*
 * Caches one date-time feature of the data model as UtcTimeClr instances: current, default and
 * factory default. Each cached instance is owned by this object: getters hand out new copies, the
 * setter caches a copy of what it is given, and a refresh from the data model disposes the
 * instance it replaces. The base class's dirty flags decide when getters first reload through the
 * protected overrides, and explicit disposal releases the three owned instances through
 * FinalizeMembers.
 */
using System;

namespace CoreInterop
{
    public class DateTimeObservedFeatureClr : ObservedFeatureClr
    {

        private DateTimeFeatureRefClr m_hoDateTimeFeatureRefClr;
        private UtcTimeClr m_currentValue;
        private UtcTimeClr m_defaultValue;
        private UtcTimeClr m_factoryDefaultValue;

        public DateTimeObservedFeatureClr(IFeatureServicesClr hoFeatureServices, ObservedFeatureNotificationCoordinatorClr hoObservedFeatureNotificationCoordinatorClr, DateTimeFeatureRefClr hoDateTimeFeatureRefClr)
            : base(hoFeatureServices, hoObservedFeatureNotificationCoordinatorClr, hoDateTimeFeatureRefClr)
        {

            m_hoDateTimeFeatureRefClr = hoDateTimeFeatureRefClr;
            m_currentValue = new UtcTimeClr();
            m_defaultValue = new UtcTimeClr();
            m_factoryDefaultValue = new UtcTimeClr();
        }


        private void FinalizeMembers()
        {


            // Each owned instance is disposed and its field set to null, so a second call finds
            // null and skips it.
            var hDateTimeClrPointerToFinalize = m_currentValue;
            if (null != hDateTimeClrPointerToFinalize)
            {
                hDateTimeClrPointerToFinalize.Dispose();
                m_currentValue = null;
            }

            hDateTimeClrPointerToFinalize = m_factoryDefaultValue;
            if (null != hDateTimeClrPointerToFinalize)
            {
                hDateTimeClrPointerToFinalize.Dispose();
                m_factoryDefaultValue = null;
            }

            hDateTimeClrPointerToFinalize = m_defaultValue;
            if (null != hDateTimeClrPointerToFinalize)
            {
                hDateTimeClrPointerToFinalize.Dispose();
                m_defaultValue = null;
            }
        }

        public UtcTimeClr CurrentValue
        {
            get
            {

                if (IsCurrentValueCacheDirty)
                {
                    GetCurrentValueFromDataModelAndUpdateDirtyFlag();
                }
                // Returns a new instance built from the cache; the caller owns it, and disposing
                // it leaves the cache intact.
                return new UtcTimeClr(m_currentValue);
            }
            set
            {

                var _ = IsSupported;
                if (IsSupported)
                {
                    // Writes when the cache is dirty, the values differ by UtcTimeClr's != or
                    // nothing was specified yet; otherwise the data model is left alone and no
                    // notification is sent.
                    if (IsCurrentValueCacheDirty || m_currentValue != value || m_fIsSpecified == false)
                    {
                        // A copy of the passed instance is cached, so the caller keeps ownership of
                        // its own instance and FinalizeMembers disposes only the copy.
                        m_currentValue = new UtcTimeClr(value);
                        m_fIsSpecified = true;
                        // The data model receives the caller's instance, not the cached copy.
                        m_hoDateTimeFeatureRefClr.SetCurrentDateTimeValue(value);
                        OnSetCurrentValueInDataModel();
                    }
                }
            }
        }
        public UtcTimeClr DefaultValue
        {
            get
            {

                if (IsDefaultValueCacheDirty)
                {
                    GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
                }

                return new UtcTimeClr(m_defaultValue);
            }
        }
        public UtcTimeClr FactoryDefaultValue
        {
            get
            {

                if (IsDefaultValueCacheDirty)
                {
                    GetDefaultValuesFromDataModelAndUpdateDirtyFlag();
                }

                return new UtcTimeClr(m_factoryDefaultValue);
            }
        }

        protected override void GetCurrentValueFromDataModel()
        {
            var hoDateTimeFeatureRefClr = m_hoDateTimeFeatureRefClr;

            // The new value is read before the old one is disposed, so a failing read leaves the
            // cache holding a live instance.
            var aNewCurrentValue = hoDateTimeFeatureRefClr.GetCurrentDateTimeValue(ref m_fIsSpecified);
            if (null != m_currentValue) m_currentValue.Dispose();
            m_currentValue = aNewCurrentValue;

            GC.KeepAlive(this);
        }
        protected override void GetDefaultValuesFromDataModel()
        {
            var hoDateTimeFeatureRefClr = m_hoDateTimeFeatureRefClr;

            var aNewDefaultValue = hoDateTimeFeatureRefClr.GetDefaultDateTimeValue(ref m_fIsSpecifiedDefaultValue);
            if (null != m_defaultValue) m_defaultValue.Dispose();
            m_defaultValue = aNewDefaultValue;
            if (m_hoDateTimeFeatureRefClr.AreFactoryDefaultsActive())
            {
                // A separate copy rather than a shared reference, because later refreshes and
                // FinalizeMembers dispose the default and factory default fields independently;
                // one shared instance would be disposed twice.
                var aNewFactoryDefaultValue = new UtcTimeClr(m_defaultValue);
                if (null != m_factoryDefaultValue) m_factoryDefaultValue.Dispose();
                m_factoryDefaultValue = aNewFactoryDefaultValue;
                // The factory default counts as specified exactly when the default does.
                m_fIsSpecifiedFactoryDefaultValue = m_fIsSpecifiedDefaultValue;
            }
            else
            {
                var h1oDateTimeFeatureRefClr = m_hoDateTimeFeatureRefClr;
                var aNewFactoryDefaultValue = h1oDateTimeFeatureRefClr.GetFactoryDefaultDateTimeValue(ref m_fIsSpecifiedFactoryDefaultValue);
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

        }

        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
        protected override void Dispose(Boolean disposing)
        {
            // Explicit disposal frees the owned time values, and the finally makes sure the base
            // is disposed even if one of those throws; on the finalizer path only the base is
            // disposed, since the cached instances may already have been finalized.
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
