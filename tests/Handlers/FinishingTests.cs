using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.Handlers
{
    /// <summary>
    /// Finishing as 001's UIManager creates its handlers: the basic or advanced model, folding,
    /// booklet and n-up.
    /// </summary>
    public class FinishingTests
    {
        private static IOptionFeatureManager Ui(HandlerSession s, FeatureEnum feature)
        {
            return s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(feature));
        }

        private static HandlerSession BasicFinishingPrinter()
        {
            return new HandlerSession()
                .Option(FeatureEnum.FEAT_STAPLE, ValueEnum.FS_UNSPECIFIED, ValueEnum.FS_STAPLE_1, ValueEnum.FS_STAPLE_2)
                .Option(FeatureEnum.FEAT_HOLE_PUNCH, ValueEnum.FS_UNSPECIFIED, ValueEnum.FS_DETENT_2H_LEFT, ValueEnum.FS_DETENT_3H_LEFT)
                .Start();
        }

        [Fact]
        public void BasicFinishing_AStaplePositionSetsTheCoreStapleAndClearsPunch()
        {
            using (HandlerSession s = BasicFinishingPrinter())
            {
                s.SetOption(FeatureEnum.FEAT_HOLE_PUNCH, ValueEnum.FS_DETENT_3H_LEFT);
                Assert.False(VDBasicFinishingHandlerIsAdvanced(s));
                s.Add(new VDBasicFinishingHandler(s.UIServices));
                s.Integrate();
                IOptionFeatureManager ui = Ui(s, FeatureEnum.FEAT_UI_BASIC_FINISHING);
                Assert.Equal(ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_LEFT, ui.GetCurrentValue());
                Assert.Contains(ValueEnum.IW_IDS_BASIC_FINISH_MULTIPLE_SELECTION, ui.GetCapabilities());

                ui.SetCurrentValue(ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_TOP_RIGHT);

                Assert.Equal(ValueEnum.FS_STAPLE_2, s.GetOption(FeatureEnum.FEAT_STAPLE));
                Assert.Equal(ValueEnum.FS_UNSPECIFIED, s.GetOption(FeatureEnum.FEAT_HOLE_PUNCH));

                // The finishing summary line's text is the option's string, through the handler.
                StringData line = new StringData("IDS_STAPLE_ONE", StringRequest.FINISHING);
                Assert.True(s.UIServices.GetStringRequestManager().UpdateDisplayString(line, new FeatureIdentifierClr(FeatureEnum.FEAT_UI_BASIC_FINISHING), ui.GetCurrentValue()));
                Assert.False(string.IsNullOrEmpty(line.DisplayString));
            }
        }

        [Fact]
        public void BasicFinishing_ACoreChangeIsShownByTheUiFeature()
        {
            using (HandlerSession s = BasicFinishingPrinter())
            {
                s.Add(new VDBasicFinishingHandler(s.UIServices));
                s.Integrate();

                s.SetOption(FeatureEnum.FEAT_STAPLE, ValueEnum.FS_STAPLE_1);
                Assert.Equal(ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_TOP_LEFT, Ui(s, FeatureEnum.FEAT_UI_BASIC_FINISHING).GetCurrentValue());

                s.SetOption(FeatureEnum.FEAT_HOLE_PUNCH, ValueEnum.FS_DETENT_2H_LEFT);
                Assert.Equal(ValueEnum.IW_IDS_BASIC_FINISH_MULTIPLE_SELECTION, Ui(s, FeatureEnum.FEAT_UI_BASIC_FINISHING).GetCurrentValue());
            }
        }

        private static bool VDBasicFinishingHandlerIsAdvanced(HandlerSession s)
        {
            return Obrefen.Printers.Extensions.Common.ViewModel.Handlers.FinishingHandlerBase.UseAdvancedFinishingModel(s.UIServices, s.UIServices.GetFeatureManagerProvider());
        }
    }
}
