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
            Assert.Equal(FeatureEnum.FEAT_COPIES, DataModelIdsClr.ConvertFeatureEnumString("FEAT_COPIES"));
            Assert.Equal(FeatureEnum.FEAT_ANY, DataModelIdsClr.ConvertFeatureEnumString("NO_SUCH_FEATURE"));
        }
    }
}
