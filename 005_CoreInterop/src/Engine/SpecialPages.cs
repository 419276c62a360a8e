using static ObbeNo.DataModelIdsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// The features that hold the job's covers, inserts and exceptions.
    /// </summary>
    internal static class SpecialPages
    {
        public static readonly FeatureEnum[] Features = new FeatureEnum[0]; // TODO engine (issue 7: special pages)
    }
}
