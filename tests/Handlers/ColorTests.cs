/*
 * Drives the colour handlers through a live HandlerSession and checks how each UI feature and the
 * printer features it stands for move together. Each test declares any extra printer state, calls
 * Start, adds the handler and calls Integrate, and only then changes values. A change made on a UI
 * feature is checked against the core option read back from the model. A change made on a core
 * option is checked against the UI feature's current value. The multi-pass tests also cover the
 * range features and the C8000 driver, where the handler reports that it does not integrate.
 */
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
        /// <summary>
        /// Looks the option manager up afresh on each call, through the provider held by
        /// UIServices, so it needs a started session: UIServices is only assigned in Start.
        /// </summary>
        private static IOptionFeatureManager Manager(HandlerSession s, FeatureEnum feature)
        {
            return s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(feature));
        }

        [Fact]
        public void ColorEffects_TheUiChoiceSetsTheColourModeAndASpecifiedCustomColourShowsAsCustom()
        {
            using (HandlerSession s = new HandlerSession())
            {
                // The printer's custom colour adjustments, none of them set.
                foreach (FeatureEnum adjustment in new[] { FeatureEnum.MONO_CYAN_SCALE, FeatureEnum.MONO_MAGENTA_SCALE, FeatureEnum.CUSTOM_COLOR, FeatureEnum.CYAN_SCALE,
                    FeatureEnum.MONO_COLOR_LEVEL, FeatureEnum.COLOR_LEVEL, FeatureEnum.YELLOW_MAGENTA_LEVEL, FeatureEnum.GREEN_CYAN_LEVEL, FeatureEnum.YELLOW_LEVEL, FeatureEnum.MAGENTA_LEVEL })
                {
                    // Each adjustment is declared with VAL_UNSPECIFIED as its first value, and so
                    // its default and current value, plus one other value it can take later.
                    s.Option(adjustment, ValueEnum.VAL_UNSPECIFIED, ValueEnum.VAL_MS_ORIENTATION_PORTRAIT);
                    // Beyond the default, each adjustment is also marked as not specified through
                    // a managed ref, which the using block disposes on every pass of the loop.
                    using (FeatureRefClr unset = s.Model.GetManagedFeatureRef(new FeatureIdentifierClr(adjustment)))
                    {
                        unset.SetIsSpecified(false);
                    }
                }
                s.Start();
                // The handler is added after Start, which creates the handler manager that Add
                // uses, and before Integrate, which hands the handler the model's data.
                ColorEffectsHandler handler = s.Add(new ColorEffectsHandler(s.UIServices, s.DataModel));
                s.Integrate();
                IOptionFeatureManager ui = Manager(s, FeatureEnum.TLI_UI_COLOR_EFFECTS);

                // With no adjustment specified, the two UI choices map one to one onto COLOR_MODE:
                // black and white gives BLACK_AND_WHITE_IMAGES, and standard colour gives
                // COLOR_IMAGES.
                ui.SetCurrentValue(ValueEnum.TLI_VALUE_BLACK_AND_WHITE_COLOR);
                Assert.Equal(ValueEnum.BLACK_AND_WHITE_IMAGES, s.GetOption(FeatureEnum.COLOR_MODE));

                ui.SetCurrentValue(ValueEnum.TLI_VALUE_STANDARD_COLOR);
                Assert.Equal(ValueEnum.COLOR_IMAGES, s.GetOption(FeatureEnum.COLOR_MODE));

                // Giving CYAN_SCALE a value makes one adjustment specified. A black-and-white
                // COLOR_MODE still reads back as the black-and-white UI choice, but COLOR_IMAGES
                // now reads back as custom colour rather than standard.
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
            // INTENSITY is declared with VALUE_ENUM_AUTO as its default and is then moved off it,
            // so the first action has something to restore.
            using (HandlerSession s = new HandlerSession()
                .Option(FeatureEnum.FEATURE_ENUM_INTENSITY, ValueEnum.VALUE_ENUM_AUTO, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE)
                .Start())
            {
                s.Add(new AdvancedColorHandler(s.UIServices));
                s.Integrate();
                s.SetOption(FeatureEnum.FEATURE_ENUM_INTENSITY, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);

                // The choice goes in as the action's string parameter. The plain colour-correction
                // choice is expected to bring intensity back to its declared AUTO default.
                s.UIServices.GetActionCenter().TakeAction(new ActionData() { Request = ActionRequest.PROCESS_COLOR_CORRECTION_SELECTION, Param = "color-correction" });
                Assert.Equal(ValueEnum.VALUE_ENUM_AUTO, s.GetOption(FeatureEnum.FEATURE_ENUM_INTENSITY));

                // The advanced choice is checked on COLOR_CORRECTION, a feature this test does not
                // declare, so its values come from the driver's data.
                s.UIServices.GetActionCenter().TakeAction(new ActionData() { Request = ActionRequest.PROCESS_COLOR_CORRECTION_SELECTION, Param = "advanced-color-correction" });
                Assert.Equal(ValueEnum.VALUE_ENUM_SCHOOL, s.GetOption(FeatureEnum.FEATURE_ENUM_COLOR_CORRECTION));
            }
        }

        [Fact]
        public void MultiPass_ThePassesOnSetTheRangeAndAManualWhiteMultiPassMakesThePrintMultiPassManual()
        {
            // Six UI pass switches numbered from 1, so index i in this array is pass i + 1.
            FeatureEnum[] passes = { FeatureEnum.FEAT_UI_MULTIPASS_WHITE_1, FeatureEnum.FEAT_UI_MULTIPASS_WHITE_2, FeatureEnum.FEAT_UI_MULTIPASS_WHITE_3,
                FeatureEnum.FEAT_UI_MULTIPASS_WHITE_4, FeatureEnum.FEAT_UI_MULTIPASS_WHITE_5, FeatureEnum.FEAT_UI_MULTIPASS_WHITE_6 };
            using (HandlerSession s = new HandlerSession().Start())
            {
                MultiPassHandler handler = s.Add(new MultiPassHandler(s.UIServices, s.DataModel));
                s.Integrate();
                IIntegerFeatureManager low = s.UIServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_UI_WHITE_PASS_RANGE_LOW));
                IIntegerFeatureManager high = s.UIServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_UI_WHITE_PASS_RANGE_HIGH));

                // Setting the UI white multi-pass choice to manual is expected to set the core
                // print multi-pass feature to manual.
                s.SetOption(FeatureEnum.FEAT_UI_WHITE_PRINT_MULTIPASS, ValueEnum.VAL_UI_PRINT_MULTIPASS_MANUAL);
                Assert.Equal(ValueEnum.VAL_PRINT_MULTIPASS_MANUAL, s.GetOption(FeatureEnum.FEAT_PRINT_MULTIPASS));

                // Turning on passes[1] and passes[4], that is passes 2 and 5, gives a range of low
                // 2 and high 5: the lowest and the highest pass that is on.
                s.SetOption(passes[1], ValueEnum.VAL_UI_MULTIPASS_ON);
                s.SetOption(passes[4], ValueEnum.VAL_UI_MULTIPASS_ON);
                Assert.Equal(2, low.GetCurrentValue());
                Assert.Equal(5, high.GetCurrentValue());

                // With no pass on, both ends are 0; back to automatic, so is the print multi-pass.
                s.SetOption(passes[1], ValueEnum.VAL_UI_MULTIPASS_OFF);
                s.SetOption(passes[4], ValueEnum.VAL_UI_MULTIPASS_OFF);
                // Both passes are switched off before the mode goes back to automatic. The asserts
                // that follow check the range and the mode only after all three changes.
                s.SetOption(FeatureEnum.FEAT_UI_WHITE_PRINT_MULTIPASS, ValueEnum.VAL_UI_PRINT_MULTIPASS_AUTO);
                Assert.Equal(0, low.GetCurrentValue());
                Assert.Equal(0, high.GetCurrentValue());
                Assert.Equal(ValueEnum.VAL_PRINT_MULTIPASS_AUTO, s.GetOption(FeatureEnum.FEAT_PRINT_MULTIPASS));
            }
        }

        [Fact]
        public void MultiPass_APrinterWithoutMultiPassPrintingLeavesTheHandlerOut()
        {
            using (HandlerSession s = new HandlerSession(HandlerSession.AdvancedFinishingDriver).Start())
            {
                // IntegrateSourceData is called directly on a handler that was never added to the
                // session, so the session's manager neither integrates nor disposes it. The false
                // result is what keeps the handler out for this printer.
                Assert.False(new MultiPassHandler(s.UIServices, s.DataModel).IntegrateSourceData(s.DataModel.GetSourceDataIntegrator(), s.DataModel.GetFeatureManagerProvider()));
            }
        }
    }
}
