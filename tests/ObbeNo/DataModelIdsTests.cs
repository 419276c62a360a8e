/*
 * Checks that DataModelIdsClr turns feature and value names into their enum members, accepting the
 * full name or a shorter form, and that an unknown name gives a fallback member instead of
 * throwing.
 */
using ObbeNo;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.ObbeNo
{
    public class DataModelIdsTests
    {
        [Fact]
        public void ConvertFeatureEnumString_KnownNamesMapAndUnknownFallsBack()
        {
            Assert.Equal(FeatureEnum.FEAT_MEDIA_TYPE, DataModelIdsClr.ConvertFeatureEnumString("FEAT_MEDIA_TYPE"));
            // The name without its FEAT_ prefix resolves to the same member as the full name.
            Assert.Equal(FeatureEnum.FEAT_MEDIA_TYPE, DataModelIdsClr.ConvertFeatureEnumString("MEDIA_TYPE"));
            // An unknown feature name falls back to FEAT_ANY.
            Assert.Equal(FeatureEnum.FEAT_ANY, DataModelIdsClr.ConvertFeatureEnumString("NO_SUCH_FEATURE"));
        }

        [Fact]
        public void ConvertValueEnumString_KnownNamesMapAndUnknownFallsBack()
        {
            Assert.Equal(ValueEnum.VAL_OFF, DataModelIdsClr.ConvertValueEnumString("VAL_OFF"));
            // "Off", with no VAL_ prefix and in mixed case, still maps to VAL_OFF.
            Assert.Equal(ValueEnum.VAL_OFF, DataModelIdsClr.ConvertValueEnumString("Off"));
            // An unknown value name falls back to VAL_UNSPECIFIED.
            Assert.Equal(ValueEnum.VAL_UNSPECIFIED, DataModelIdsClr.ConvertValueEnumString("NO_SUCH_VALUE"));
        }
    }
}
