/*
 * Shared base for feature managers that read state flags and messages from a data-model feature
 * identified at construction. The observed feature object is fetched lazily through the abstract
 * GetObservedFeatureClr on first use and then cached, and every query and SetIsSpecified goes
 * through that cached instance. Dispose calls the overridable OnDispose, which by default disposes
 * only the identifier.
 */
using CoreInterop;

namespace VoyagerDesktopUIServices.Model
{
    public abstract class VDFeatureManagerBase
    {
        /// <summary>
        /// Cached result of GetObservedFeatureClr; stays null until the first property access.
        /// </summary>
        protected ObservedFeatureClr m_oObservedFeatureClr;
        protected CoreInterop.FeatureIdentifierClr m_oFeatureIdentifier;

        /// <summary>
        /// Gets the observed feature CLR.
        /// </summary>
        /// <returns></returns>
        protected abstract ObservedFeatureClr GetObservedFeatureClr();

        public VDFeatureManagerBase(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr)
        {
            m_oFeatureIdentifier = oFeatureIdentifierClr;
        }

        /// <summary>
        /// A null result from GetObservedFeatureClr is not cached, so the fetch is retried on the
        /// next access and a caller dereferencing it throws.
        /// </summary>
        protected ObservedFeatureClr theObservedFeatureClr
        {
            get
            {
                if (null == m_oObservedFeatureClr)
                {
                    m_oObservedFeatureClr = GetObservedFeatureClr();
                }

                return m_oObservedFeatureClr;
            }
        }

        public FeatureIdentifierClr GetFeature()
        {
            return m_oFeatureIdentifier;
        }

        public virtual bool IsSpecified()
        {
            return theObservedFeatureClr.IsSpecified;
        }

        public virtual bool IsSpecifiedDefault()
        {
            return theObservedFeatureClr.IsSpecifiedDefaultValue;
        }

        public virtual bool IsSpecifiedFactoryDefault()
        {
            return theObservedFeatureClr.IsSpecifiedFactoryDefaultValue;
        }

        public virtual bool IsRestricted()
        {
            return theObservedFeatureClr.IsFeatureRestricted;
        }

        public virtual string GetConfigRestrictionMessage()
        {
            return theObservedFeatureClr.InfoBtnMsg;
        }

        public virtual string GetCbrMessage()
        {
            return theObservedFeatureClr.CbrBtnMsg;
        }

        /// <summary>
        /// Writes through the cached observed feature, fetching it first if needed.
        /// </summary>
        public void SetIsSpecified(bool isSpecified)
        {
            var observedFeature = theObservedFeatureClr;
            observedFeature.IsSpecified = isSpecified;
        }

        public void Dispose()
        {
            OnDispose();
        }

        /// <summary>
        /// Overrides should call this base so that the identifier is still disposed.
        /// </summary>
        protected virtual void OnDispose()
        {
            if (null != m_oFeatureIdentifier)
            {
                m_oFeatureIdentifier.Dispose();
            }
        }
    }
}
