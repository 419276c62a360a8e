using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.Handlers
{
    /// <summary>
    /// Colour as 001's UIManager creates ColorEffectsHandler and AdvancedColorHandler.
    /// </summary>
    public class ColorTests
    {
        private static IOptionFeatureManager Manager(HandlerSession s, FeatureEnum feature)
        {
            return s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(feature));
        }

        [Fact]
        public void ColorEffects_TheUiChoiceSetsTheColourModeAndASpecifiedCustomColourShowsAsCustom()
        {
            using (HandlerSession s = new HandlerSession()
                .Option(FeatureEnum.COLOR_CORRECTION_CAPABILITIES, ValueEnum.COLOR_CORRECTION_CAPABILITY_COLOR_CONTROL)
                .Option(FeatureEnum.COLOR_MODE, ValueEnum.COLOR_IMAGES, ValueEnum.BLACK_AND_WHITE_IMAGES, ValueEnum.AUTO_COLOR))
            {
                // The printer's custom colour adjustments, none of them set.
                foreach (FeatureEnum adjustment in new[] { FeatureEnum.MONO_CYAN_SCALE, FeatureEnum.MONO_MAGENTA_SCALE, FeatureEnum.CUSTOM_COLOR, FeatureEnum.CYAN_SCALE,
                    FeatureEnum.MONO_COLOR_LEVEL, FeatureEnum.COLOR_LEVEL, FeatureEnum.YELLOW_MAGENTA_LEVEL, FeatureEnum.GREEN_CYAN_LEVEL, FeatureEnum.YELLOW_LEVEL, FeatureEnum.MAGENTA_LEVEL })
                {
                    s.Option(adjustment, ValueEnum.VAL_UNSPECIFIED, ValueEnum.VAL_MS_ORIENTATION_PORTRAIT);
                    using (FeatureRefClr unset = s.Model.GetManagedFeatureRef(new FeatureIdentifierClr(adjustment)))
                    {
                        unset.SetIsSpecified(false);
                    }
                }
                s.Start();
                ColorEffectsHandler handler = s.Add(new ColorEffectsHandler(s.UIServices, s.DataModel));
                s.Integrate();
                IOptionFeatureManager ui = Manager(s, FeatureEnum.TLI_UI_COLOR_EFFECTS);

                ui.SetCurrentValue(ValueEnum.TLI_VALUE_BLACK_AND_WHITE_COLOR);
                Assert.Equal(ValueEnum.BLACK_AND_WHITE_IMAGES, s.GetOption(FeatureEnum.COLOR_MODE));

                ui.SetCurrentValue(ValueEnum.TLI_VALUE_STANDARD_COLOR);
                Assert.Equal(ValueEnum.COLOR_IMAGES, s.GetOption(FeatureEnum.COLOR_MODE));

                s.SetOption(FeatureEnum.CYAN_SCALE, ValueEnum.VAL_MS_ORIENTATION_PORTRAIT);
                s.SetOption(FeatureEnum.COLOR_MODE, ValueEnum.BLACK_AND_WHITE_IMAGES);
                Assert.Equal(ValueEnum.TLI_VALUE_BLACK_AND_WHITE_COLOR, ui.GetCurrentValue());
                s.SetOption(FeatureEnum.COLOR_MODE, ValueEnum.COLOR_IMAGES);
                Assert.Equal(ValueEnum.TLI_VALUE_CUSTOM_COLOR, ui.GetCurrentValue());
            }
        }

        [Fact]
        public void AdvancedColor_ChoosingColourCorrectionRestoresTheAdjustmentsAndAdvancedSetsTheCorrection()
        {
            using (HandlerSession s = new HandlerSession()
                .Option(FeatureEnum.FEATURE_ENUM_INTENSITY, ValueEnum.VALUE_ENUM_AUTO, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE)
                .Option(FeatureEnum.FEATURE_ENUM_COLOR_CORRECTION, ValueEnum.VALUE_ENUM_AUTO, ValueEnum.VALUE_ENUM_SCHOOL)
                .Start())
            {
                s.Add(new AdvancedColorHandler(s.UIServices));
                s.Integrate();
                s.SetOption(FeatureEnum.FEATURE_ENUM_INTENSITY, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);

                s.UIServices.GetActionCenter().TakeAction(new ActionData() { Request = ActionRequest.PROCESS_COLOR_CORRECTION_SELECTION, Param = "color-correction" });
                Assert.Equal(ValueEnum.VALUE_ENUM_AUTO, s.GetOption(FeatureEnum.FEATURE_ENUM_INTENSITY));

                s.UIServices.GetActionCenter().TakeAction(new ActionData() { Request = ActionRequest.PROCESS_COLOR_CORRECTION_SELECTION, Param = "advanced-color-correction" });
                Assert.Equal(ValueEnum.VALUE_ENUM_SCHOOL, s.GetOption(FeatureEnum.FEATURE_ENUM_COLOR_CORRECTION));
            }
        }
    }
}
