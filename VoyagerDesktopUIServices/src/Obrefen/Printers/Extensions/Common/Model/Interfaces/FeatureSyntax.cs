
namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    #region Public Types

    /// <summary>
    /// FeatureSyntax is the type of feature
    /// </summary>
    public enum FeatureSyntax
    {
        // FeatureOption
        OPTION,

        // FeatureInteger
        INTEGER,

        // FeatureString
        STRING,

        // FeatureBoolean
        BOOLEAN,

        // FeatureDimension
        DIMENSION,

        // FeatureBytes
        BYTES,

        // FeatureDateTime
        DATETIME,

        // FeatureListOfFeatures
        LIST_OF_FEATURES,

        // FeatureListOfValues
        LIST_OF_VALUES,

        // FeatureResolution
        RESOLUTION,

        // FeatureRange
        RANGE,

        // FeatureRangeOfDimension
        RANGE_OF_DIMENSION
    }
    #endregion
}
