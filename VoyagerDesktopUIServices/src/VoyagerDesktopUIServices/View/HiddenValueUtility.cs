using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// Says which supported values of a feature are never offered as dynamic options: the
    /// invalid value, which marks "no value" in the data model.
    /// </summary>
    public static class HiddenValueUtility
    {
        public static bool IsValuePurposefullyHiddenFromUser(FeatureEnum feature, ValueEnum value)
        {
            return value == ValueEnum.INVALID;
        }
    }
}
