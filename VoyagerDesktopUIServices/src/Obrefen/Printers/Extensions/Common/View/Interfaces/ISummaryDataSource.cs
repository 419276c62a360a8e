using System.Collections.Generic;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;

namespace Obrefen.Printers.Extensions.Common.View.Interfaces
{
    /// <summary>
    /// Collection of functions used by the summary tiles to access data used in the creation of user facing strings.
    /// </summary>
    public interface ISummaryDataSource
    {
        // Option Data
        bool IsFeatureSupported(FeatureEnum eFeature);

        /// <summary>
        /// Each data kind has an overload by FeatureEnum and, for some, by FeatureIdentifierClr.
        /// </summary>
        bool IsFeatureSupported(CoreInterop.FeatureIdentifierClr feature);

        bool IsFeatureSpecified(FeatureEnum eFeature);

        bool IsFeatureSpecified(CoreInterop.FeatureIdentifierClr feature);

        /// <summary>
        /// True when the feature has a default value to compare with.
        /// </summary>
        bool DoesFeatureHaveDefaultValue(CoreInterop.FeatureIdentifierClr feature);

        ValueEnum GetOptionValue(FeatureEnum eFeature);

        ValueEnum GetOptionValue(CoreInterop.FeatureIdentifierClr feature);

        /// <summary>
        /// Effective value, which may differ from GetOptionValue.
        /// </summary>
        ValueEnum GetEffectiveOptionValue(FeatureEnum eFeature);

        // Integer Data
        int GetIntegerValue(FeatureEnum eFeature);

        int GetIntegerValue(CoreInterop.FeatureIdentifierClr feature);


        // Boolean Data
        bool GetBooleanValue(FeatureEnum eFeature);

        // String Data
        string GetStringValue(FeatureEnum eFeature);

        string GetStringValue(CoreInterop.FeatureIdentifierClr feature);

        // DateTime Data
        CoreInterop.UtcTimeClr GetDateTimeValue(FeatureEnum eFeature);

        CoreInterop.UtcTimeClr GetDateTimeValue(CoreInterop.FeatureIdentifierClr feature);


        // Dimension Data
        double GetDimensionValue(FeatureEnum eFeature, CoreInterop.DimensionClr.UnitsEnumClr units);

        /// <summary>
        /// decimalPlaces sets how many digits follow the decimal point.
        /// </summary>
        string GetDimensionValueAsString(FeatureEnum eFeature, CoreInterop.DimensionClr.UnitsEnumClr units,
            uint decimalPlaces);

        // ListOf Data
        IList<string> GetListOfStringsValue(CoreInterop.FeatureIdentifierClr feature);

        /// <summary>
        /// Counts the items in a list-of-values feature.
        /// </summary>
        uint GetNumberOfListOfValuesItems(CoreInterop.FeatureIdentifierClr feature);

        // Register a "summary item" for use in the creation of the summary tile at a given summary level.
        bool RegisterFeatureAsBeingSummarized(SummaryItemData.SummaryItemType type, FeatureEnum eFeature);

        /// <summary>
        /// Returns the text for a summary item of the given type.
        /// </summary>
        string GetDisplayStringFromDataSource(SummaryItemData.SummaryItemType type,
            CoreInterop.FeatureIdentifierClr feature);
    }
}
