using static ObbeNo.DataModelIdsClr;

namespace CoreInterop
{
    /// <summary>
    /// Option values that the stock library names by their core names.
    /// </summary>
    public static class FeatureValues
    {
        public const ValueEnum SIDES_COATED_UNCOATED_CURRENT_COATING_ONLY = ValueEnum.VAL_MEDIA_SIDES_COATED_ONE_SIDED;
        public const ValueEnum SIDES_COATED_UNCOATED_CURRENT_COATING_BOTH = ValueEnum.VAL_MEDIA_SIDES_COATED_TWO_SIDED;
        public const ValueEnum NOT_APPLICABLE = ValueEnum.VAL_UNSPECIFIED;
    }
}
