using System.Collections.Generic;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    /// <summary>
    /// Source of typed feature managers by feature identifier; ask for the manager that matches
    /// GetFeatureSyntax for that feature.
    /// </summary>
    public interface IFeatureManagerProvider
    {
        /// <summary>
        /// Retrieves the IOptionFeatureManager associated with the given Feature.
        /// </summary>
        IOptionFeatureManager GetOptionFeatureManager(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr);

        /// <summary>
        /// Retrieves the IStringFeatureManager associated with the given Feature.
        /// </summary>
        IStringFeatureManager GetStringFeatureManager(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr);

        /// <summary>
        /// Retrieves the IIntegerFeatureManager associated with the given Feature.
        /// </summary>
        IIntegerFeatureManager GetIntegerFeatureManager(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr);

        /// <summary>
        /// Retrieves the IBooleanFeatureManager associated with the given Feature.
        /// </summary>
        IBooleanFeatureManager GetBooleanFeatureManager(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr);


        /// <summary>
        /// Retrieves the IDimensionFeatureManager associated with the given Feature.
        /// </summary>
        IDimensionFeatureManager GetDimensionFeatureManager(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr);

        /// <summary>
        /// Retrieves the IListOfStringsFeatureManager associated with the given Feature.
        /// </summary>
        IListOfStringsFeatureManager GetListOfStringsFeatureManager(
            CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr);

        /// <summary>
        /// Retrieves the IDateTimeFeatureManager associated with the given Feature.
        /// </summary>
        IDateTimeFeatureManager GetDateTimeFeatureManager(
            CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr);

        /// <summary>
        /// Returns a list of all the feature managers that are disabled through config
        /// </summary>
        List<IFeatureManager> GetRestrictedFeatures();

        /// <summary>
        /// Returns a FeatureSyntax for a given FeatureIdentifierClr
        /// </summary>
        FeatureSyntax GetFeatureSyntax(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr);

        /// <summary>
        /// Indicates if a Feature is Specified.
        /// </summary>
        bool IsSpecified(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr);

        /// <summary>
        /// Returns false when the value could not be read; iValueInMicrons is meaningful only when
        /// true is returned.
        /// </summary>
        bool GetCurrentDimensionValueInMicrons(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr, out int iValueInMicrons);

        /// <summary>
        /// Indicates if a Feature is Supported.
        /// </summary>
        bool IsSupported(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr);

        /// <summary>
        /// Reference to the underlying feature, for callers that need the interop object itself.
        /// </summary>
        CoreInterop.FeatureRefClr GetFeatureRef(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr);
    }
}
