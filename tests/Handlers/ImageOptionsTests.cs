/*
 * Checks ImageOptionsHandler after it is added to a started session and integrated: the image
 * options type it leaves for the default colour mode, and how the image shift choice turns the
 * shift dimension features on and off and zeroes them.
 */
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.Handlers
{
    /// <summary>
    /// Image options as 001's UIManager creates ImageOptionsHandler: the image options type the
    /// colour mode decides, and the image shift choice over the four shift dimensions.
    /// </summary>
    public class ImageOptionsTests
    {
        /// <summary>
        /// Looks up the dimension manager for one shift feature through the session's feature
        /// manager provider, asking the provider again on each call.
        /// </summary>
        private static IDimensionFeatureManager Shift(HandlerSession s, FeatureEnum feature)
        {
            return s.UIServices.GetFeatureManagerProvider().GetDimensionFeatureManager(new FeatureIdentifierClr(feature));
        }

        [Fact]
        public void ImageShift_YesSpecifiesTheFrontShiftsAndNoZeroesThemOnASimplexJob()
        {
            using (HandlerSession s = new HandlerSession().Start())
            {
                s.Add(new ImageOptionsHandler(s.UIServices, s.DataModel));
                s.Integrate();
                Assert.Equal(ValueEnum.ImageOptions_ColorStandard, s.GetOption(FeatureEnum.FeatureJobImageOptionsType));
                IOptionFeatureManager imageShift = s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.ImageShiftOptions));

                // Yes marks the first side's top and left shifts as specified, while the second
                // side's bottom shift stays unspecified because the job is simplex.
                imageShift.SetCurrentValue(ValueEnum.Yes);
                Assert.True(Shift(s, FeatureEnum.ImageShiftTopDim).IsSpecified());
                Assert.True(Shift(s, FeatureEnum.ImageShiftLeftDim).IsSpecified());
                Assert.False(Shift(s, FeatureEnum.SecondSideImageShiftBottomDim).IsSpecified());

                Shift(s, FeatureEnum.ImageShiftTopDim).SetCurrentValue(new DimensionClr(2.0, DimensionClr.UnitsEnumClr.MEASUREMENT_UNITS_INCHES));
                // No keeps the shift features specified but sets their values to zero, so the
                // 2-inch top shift reads back as 0.0.
                imageShift.SetCurrentValue(ValueEnum.No);
                Assert.Equal(0.0, Shift(s, FeatureEnum.ImageShiftTopDim).GetCurrentValue().GetValue().GetDoubleValue());
                Assert.True(Shift(s, FeatureEnum.ImageShiftTopDim).IsSpecified());
            }
        }
    }
}
