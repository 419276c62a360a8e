    
/*
 * Declares services keyed by FeatureIdentifierClr for looking up feature references, including
 * ones resolved from default or supplemental default settings, getting an observed feature, and
 * reading, setting or resetting whether a feature is specified.
 */
namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    public interface IDataModelFeatureServices
    {
        CoreInterop.FeatureRefClr GetManagedFeatureRef(CoreInterop.FeatureIdentifierClr featureIdentifier);

        CoreInterop.FeatureRefClr GetAppropriateFeatureRefClrFromDefaultSettings(CoreInterop.FeatureIdentifierClr oOriginalFeatureIdentifier);

        CoreInterop.FeatureRefClr GetAppropriateFeatureRefClrFromSupplementalDefaultSettings(CoreInterop.FeatureIdentifierClr oOriginalFeatureIdentifier);

        CoreInterop.ObservedFeatureClr GetObservedFeatureClr(CoreInterop.FeatureIdentifierClr featureIdentifier);

        bool IsSpecified(CoreInterop.FeatureIdentifierClr featureIdentifier);

        void SetIsSpecified(CoreInterop.FeatureIdentifierClr featureIdentifier, bool fIsSpecified);

        /// <summary>
        /// Adds a third flag to the two-argument SetIsSpecified overload; what the flag changes is
        /// left to the implementation.
        /// </summary>
        void SetIsSpecified(CoreInterop.FeatureIdentifierClr featureIdentifier, bool fIsSpecified, bool fDontCheckOkToBeUnspecified);

        void SetToDefaultValue(CoreInterop.FeatureIdentifierClr featureIdentifier);
    }
}
