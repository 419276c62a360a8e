/*
 * Checks VDPaperHandler in a started, integrated session. It covers the existing-bank count the
 * handler specifies or clears as the media type changes, and which paper warning dialogs it lets
 * open for the default driver and for HandlerSession.AdvancedFinishingDriver. It also covers the
 * bypass-tray picture it picks for media in a supported media list. The handler is reached through
 * feature managers, DialogIsOpening and the image request manager, with feature values taken from
 * the session's options.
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
    /// Paper as 001's UIManager creates VDPaperHandler: the media type's sequence counts, the
    /// paper dialogs it lets open and the bypass-tray picture.
    /// </summary>
    public class PaperTests
    {
        /// <summary>
        /// Media type and existing-bank count are both sub-features of PRODUCT_INPUT_CHOICES, so
        /// each is addressed with a two-part identifier.
        /// </summary>
        private static readonly FeatureIdentifierClr MediaType = new FeatureIdentifierClr(FeatureEnum.PRODUCT_INPUT_CHOICES, FeatureEnum.PRODUCT_COMMON_INPUT_TYPE_NAME);
        private static readonly FeatureIdentifierClr ExistingBank = new FeatureIdentifierClr(FeatureEnum.PRODUCT_INPUT_CHOICES, FeatureEnum.PRODUCT_INPUT_CHOICES_EXISTING_BANK);

        [Fact]
        public void MediaType_ASequenceTypeSpecifiesTheBankCountAndAnotherTypeResetsIt()
        {
            using (HandlerSession s = new HandlerSession().Start())
            {
                s.Add(new VDPaperHandler(s.UIServices, s.DataModel));
                s.Integrate();
                IIntegerFeatureManager bank = s.UIServices.GetFeatureManagerProvider().GetIntegerFeatureManager(ExistingBank);
                // Before a sequence type is chosen, the bank count is unspecified.
                Assert.False(bank.IsSpecified());

                // A by-sequence media type makes the count specified so it can be set; a
                // custom-name type makes it unspecified again, dropping the count of 3.
                s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(MediaType).SetCurrentValue(ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_PLAIN);
                Assert.True(bank.IsSpecified());
                bank.SetCurrentValue(3);

                s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(MediaType).SetCurrentValue(ValueEnum.PRODUCT_INPUT_CHOICES_CUSTOM_NAME);
                Assert.False(bank.IsSpecified());
            }
        }

        [Fact]
        public void Dialogs_ThePunchedPaperWarningNeedsPunchedMediaAndTheEnvelopeWarningCanBeTurnedOff()
        {
            using (HandlerSession s = new HandlerSession().Start())
            {
                VDPaperHandler handler = s.Add(new VDPaperHandler(s.UIServices, s.DataModel));
                s.Integrate();

                // DialogIsOpening returns true when the dialog may open, and the envelope warning
                // is refused once its option is set to don't show again.
                Assert.True(handler.DialogIsOpening("punched-paper-warning-dialog"));
                Assert.True(handler.DialogIsOpening("envelope-paper-size-warning-dialog"));
                s.SetOption(FeatureEnum.EnvelopePaperSizeWarning, ValueEnum.EnvelopePaperSizeWarning_DontShowAgain);
                Assert.False(handler.DialogIsOpening("envelope-paper-size-warning-dialog"));
            }
            // The production printer has no punched media.
            using (HandlerSession s = new HandlerSession(HandlerSession.AdvancedFinishingDriver).Start())
            {
                VDPaperHandler handler = s.Add(new VDPaperHandler(s.UIServices, s.DataModel));
                s.Integrate();

                Assert.False(handler.DialogIsOpening("punched-paper-warning-dialog"));
            }
        }

        [Fact]
        public void BypassTray_ThePaperLoadedInTheBypassTrayGetsTheManualFeedPicture()
        {
            // The supported media list has two entries: entry 0 holds portrait media with an
            // undefined distribution medium, and entry 1 holds landscape media fed from the bypass
            // tray.
            using (HandlerSession s = new HandlerSession()
                .Option(new FeatureIdentifierClr(FeatureEnum.SUPPORTED_MEDIA_LIST, FeatureEnum.DEF_SUPPORTED_MEDIA_LIST), ValueEnum.VAL_MS_ORIENTATION_PORTRAIT, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE)
                .Option(new FeatureIdentifierClr(FeatureEnum.SUPPORTED_MEDIA_LIST, 0u, FeatureEnum.DEF_SUPPORTED_MEDIA_LIST), ValueEnum.VAL_MS_ORIENTATION_PORTRAIT)
                .Option(new FeatureIdentifierClr(FeatureEnum.SUPPORTED_MEDIA_LIST, 0u, FeatureEnum.DEF_DISTRIBUTION_MEDIUM), ValueEnum.VALUE_UNDEFINED)
                .Option(new FeatureIdentifierClr(FeatureEnum.SUPPORTED_MEDIA_LIST, 1u, FeatureEnum.DEF_SUPPORTED_MEDIA_LIST), ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE)
                .Option(new FeatureIdentifierClr(FeatureEnum.SUPPORTED_MEDIA_LIST, 1u, FeatureEnum.DEF_DISTRIBUTION_MEDIUM), ValueEnum.VALUE_BYPASSTRAY)
                .Start())
            {
                s.Add(new VDPaperHandler(s.UIServices, s.DataModel));
                s.Integrate();
                ImageData tray = new ImageData() { Request = ImageRequest.BYPASS_TRAY_PICK_BY_TRAY, Source = "Paper_24_SelectByTray_Tray.png" };

                // Landscape media, found in the bypass-tray entry, gets _Bypass inserted before
                // the extension of the source picture; portrait media, in entry 0, keeps the
                // source name.
                Assert.Equal("Paper_24_SelectByTray_Tray_Bypass.png", s.UIServices.GetImageRequestManager().GetImageFilename(tray, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE));
                Assert.Equal("Paper_24_SelectByTray_Tray.png", s.UIServices.GetImageRequestManager().GetImageFilename(tray, ValueEnum.VAL_MS_ORIENTATION_PORTRAIT));
            }
        }
    }
}
