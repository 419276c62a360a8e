/*
 * Each test builds a HandlerSession holding the features and driver or user properties a handler
 * reads, adds the handler and, where the UI reaches it through the UI services, registers it
 * there, then integrates. It then drives the handler through feature managers, string and action
 * requests, or dialog callbacks. The assertions check how one choice is written to other features,
 * or how a change to those features is read back into the choice. Driver property files are set
 * before Start and user properties before the handler is created, so both are in place when the
 * session and handler read them.
 */
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.Handlers
{
    /// <summary>
    /// The handlers that map one UI choice to the printer's features: BiDi refresh (007), output
    /// destination, EarthSmart, custom values, job notification and product mimic (001), the
    /// adaptive-learning suggestions (007).
    /// </summary>
    public class OtherHandlersTests
    {
        /// <summary>
        /// Looks up the option manager for a top-level feature through the session's feature
        /// manager provider.
        /// </summary>
        private static IOptionFeatureManager Manager(HandlerSession s, FeatureEnum feature)
        {
            return s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(feature));
        }

        [Fact]
        public void BiDiRefresh_TheRefreshChoiceSetsTheIntervalAndSystemManagedMakesBiDiAutomatic()
        {
            // The refresh interval starts at 50, and the two BiDi options hold the values the
            // handler switches between.
            using (HandlerSession s = new HandlerSession()
                .Integer(FeatureEnum.COMMON_PS_REFRESH_INTERVAL, 50)
                .Option(FeatureEnum.COMMON_DV_ENABLE_BIDI, ValueEnum.COMMON_BE_SMARTPOLLING, ValueEnum.COMMON_BE_MANUALLY_ONLY, ValueEnum.COMMON_BE_AUTOMATIC)
                .Option(FeatureEnum.CLIENT_BI_IS_BIDI, ValueEnum.CLIENT_BE_ASYNCHRONOUS, ValueEnum.CLIENT_BE_SYNCHRONOUS)
                .Start())
            {
                s.Add(new BiDiRefreshHandler(s.UIServices));
                s.Integrate();
                IOptionFeatureManager refresh = Manager(s, FeatureEnum.CLIENT_PS_DRIVER_REFRESH_INTERVAL);
                IIntegerFeatureManager interval = s.UIServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.COMMON_PS_REFRESH_INTERVAL));
                // With the interval at 50, the refresh choice reads as normal.
                Assert.Equal(ValueEnum.CLIENT_BR_NORMAL, refresh.GetCurrentValue());

                // The mapping works both ways: fast writes an interval of 5, and an interval of 10
                // typed in moves the choice to medium.
                refresh.SetCurrentValue(ValueEnum.CLIENT_BR_FAST);
                Assert.Equal(5, interval.GetCurrentValue());
                interval.SetCurrentValue(10);
                Assert.Equal(ValueEnum.CLIENT_BR_MEDIUM, refresh.GetCurrentValue());

                // System managed forces the BiDi option to automatic, and it stays automatic when
                // the option is set to manual only afterwards.
                refresh.SetCurrentValue(ValueEnum.CLIENT_BR_SYSTEM_MANAGED);
                Assert.Equal(ValueEnum.COMMON_BE_AUTOMATIC, s.GetOption(FeatureEnum.COMMON_DV_ENABLE_BIDI));
                // While system managed, BiDi stays automatic whatever the client mode asks.
                s.SetOption(FeatureEnum.COMMON_DV_ENABLE_BIDI, ValueEnum.COMMON_BE_MANUALLY_ONLY);
                Assert.Equal(ValueEnum.COMMON_BE_AUTOMATIC, s.GetOption(FeatureEnum.COMMON_DV_ENABLE_BIDI));
            }
        }
        [Fact]
        public void OutputDestination_AProductionPrinterNamesTheTrayByItsFinisher()
        {
            // Finisher configuration and finisher type are options under DEVICE_CONFIGURATION;
            // type A is current at first, so the first label names finisher A.
            using (HandlerSession s = new HandlerSession()
                .Option(new FeatureIdentifierClr(FeatureEnum.DEVICE_CONFIGURATION, FeatureEnum.FINISHER_CONFIGURATION), ValueEnum.FINISHER_CONFIG_7824, ValueEnum.FINISHER_CONFIG_7942)
                .Option(new FeatureIdentifierClr(FeatureEnum.DEVICE_CONFIGURATION, FeatureEnum.FINISHER_TYPE), ValueEnum.FINISHER_TYPE_A, ValueEnum.FINISHER_TYPE_B))
            {
                // The product data names the ProductionWithInserter algorithm for output
                // destination strings, and it is set before Start so the session has it once it
                // starts.
                s.DriverProperties.SetBytes("ProductData.xml", System.Text.Encoding.UTF8.GetBytes(
                    "<ProductData><capabilities><OutputDestinationStringOverrideAlgorithm>ProductionWithInserter</OutputDestinationStringOverrideAlgorithm></capabilities></ProductData>"));
                s.Start();
                s.Add(new OutputDestinationHandler(s.UIServices));
                s.Integrate();
                Obrefen.Printers.Extensions.Common.ViewModel.StringRequestManager strings = s.UIServices.GetStringRequestManager();
                Obrefen.Printers.Extensions.Common.Data.StringData label = new Obrefen.Printers.Extensions.Common.Data.StringData("IDS_TOP_TRAY", Obrefen.Printers.Extensions.Common.Data.StringRequest.OUTPUT_DESTINATION);

                // The request returns true here and fills the label's DisplayString with a
                // top-tray name that follows the current finisher type, A before the type changes
                // and B after it.
                Assert.True(strings.UpdateDisplayString(label, new FeatureIdentifierClr(FeatureEnum.FEAT_MS_ORIENTATION), ValueEnum.OUTPUT_TOP_TRAY));
                Assert.Equal(VoyagerDesktopUIServices.TextResources.TextResources.IDS_FINISHER_A_TOP_TRAY, label.DisplayString);
                s.SetOption(new FeatureIdentifierClr(FeatureEnum.DEVICE_CONFIGURATION, FeatureEnum.FINISHER_TYPE), ValueEnum.FINISHER_TYPE_B);
                Assert.True(strings.UpdateDisplayString(label, new FeatureIdentifierClr(FeatureEnum.FEAT_MS_ORIENTATION), ValueEnum.OUTPUT_TOP_TRAY));
                Assert.Equal(VoyagerDesktopUIServices.TextResources.TextResources.IDS_FINISHER_B_TOP_TRAY, label.DisplayString);
            }
        }
        [Fact]
        public void EarthSmart_TheSwitchesSetDuplexAndTheSamplePrintAndFollowThem()
        {
            // The landscape orientation value is offered as a third duplex choice and made current
            // before the handler is added, so the handler starts from a choice that is neither
            // on-book nor off.
            using (HandlerSession s = new HandlerSession()
                .Option(FeatureEnum.COM_DUPLEX_SUPPLIES_D, ValueEnum.COM_DUPLEX_ON_BOOK_D, ValueEnum.COM_DUPLEX_OFF_D, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE)
                .Start())
            {
                s.SetOption(FeatureEnum.COM_DUPLEX_SUPPLIES_D, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);
                EarthSmartHandler handler = s.Add(new EarthSmartHandler(s.UIServices));
                s.UIServices.SetEarthSmartHandler(handler);
                s.Integrate();
                IBooleanFeatureManager duplex = s.UIServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(FeatureEnum.UI_PRIVATE_DUPLEX_D));
                // That third choice reads as duplex on.
                Assert.True(duplex.GetCurrentValue());

                // Turning duplex off writes the off value, and turning it on again brings back the
                // landscape choice held before rather than on-book.
                duplex.SetCurrentValue(false);
                Assert.Equal(ValueEnum.COM_DUPLEX_OFF_D, s.GetOption(FeatureEnum.COM_DUPLEX_SUPPLIES_D));
                duplex.SetCurrentValue(true);
                Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE, s.GetOption(FeatureEnum.COM_DUPLEX_SUPPLIES_D));

                IOptionFeatureManager sample = Manager(s, FeatureEnum.UI_PRIVATE_PROOF_PRINT_D);
                // The sample-print switch sets the job type to proof print, and a job type set
                // elsewhere, secure print, turns the switch back off.
                sample.SetCurrentValue(ValueEnum.SYSTEM_ON_D);
                Assert.Equal(ValueEnum.COM_SAMPLE_PRINT_JOB_TYPE_PROOF_PRINT_D, s.GetOption(FeatureEnum.COM_JOB_TYPE_D));
                s.SetOption(FeatureEnum.COM_JOB_TYPE_D, ValueEnum.COM_SAMPLE_PRINT_JOB_TYPE_SECURE_PRINT_D);
                Assert.Equal(ValueEnum.SYSTEM_OFF_D, sample.GetCurrentValue());
            }
        }
        [Fact]
        public void CustomValue_TheValueTypedInTheDialogBecomesTheFeaturesNewOption()
        {
            using (HandlerSession s = new HandlerSession()
                .Option(FeatureEnum.FEAT_MS_ORIENTATION, ValueEnum.VAL_MS_ORIENTATION_PORTRAIT, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE)
                .Start())
            {
                // The handler is also registered on the UI services as the custom value service.
                CustomValueHandler handler = s.Add(new CustomValueHandler(s.UIServices));
                s.UIServices.SetCustomValueService(handler);
                s.Integrate();
                // (The custom value dialog is a WPF window: it is not opened here.)
                s.UIServices.UiInitialized = false;
                // The GET_CUSTOM_VALUE request names orientation as the feature that the value
                // typed in the dialog will be added to, and the handler accepts it.
                Assert.True(handler.TakeAction(new Obrefen.Printers.Extensions.Common.Data.ActionData() { Request = Obrefen.Printers.Extensions.Common.Data.ActionRequest.GET_CUSTOM_VALUE, Param = new FeatureIdentifierClr(FeatureEnum.FEAT_MS_ORIENTATION) }));

                // The dialog's text goes into UserCustomValue; DialogIsClosing with true then adds
                // it to orientation as a new option and selects it.
                s.UIServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.UserCustomValue)).SetCurrentValue("Tilted");
                handler.DialogIsClosing("custom-value-dialog", true);
                IOptionFeatureManager orientation = Manager(s, FeatureEnum.FEAT_MS_ORIENTATION);
                // Portrait and landscape plus the custom value make 3 capabilities, and the
                // current value displays as the typed text.
                Assert.Equal(3, orientation.GetCapabilities().Count);
                Assert.Equal("Tilted", orientation.GetDisplayStringForValue(orientation.GetCurrentValue()));
            }
        }
        [Fact]
        public void ProductMimic_TheInstalledOptionPicksThePrinterPicture()
        {
            // The mapping file names features and values by their CPSS strings, so both strings
            // are built from the enums to match the installable option.
            string option = FeatureIdClr.GetCpssStringFromFeatureEnum(FeatureEnum.FEAT_MS_ORIENTATION);
            string installed = ValueIdClr.GetCpssStringFromValueEnum(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);
            FeatureIdentifierClr installableOption = new FeatureIdentifierClr(FeatureEnum.kFeat_MediaCol, FeatureEnum.FEAT_MS_ORIENTATION);
            // The installable option sits under kFeat_MediaCol with portrait and landscape values,
            // and landscape stands for the option being installed.
            using (HandlerSession s = new HandlerSession().Option(installableOption, ValueEnum.VAL_MS_ORIENTATION_PORTRAIT, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE))
            {
                s.DriverProperties.SetBytes("ProductMimicMapping.xml", System.Text.Encoding.UTF8.GetBytes(
                    "<mapping><base-mimics>" +
                    "<base-mimic image=\"Mimic_Finisher.png\" overlay=\"Mimic_Finisher_Overlay.png\"><feature-value-pair feature=\"" + option + "\" value=\"" + installed + "\"/></base-mimic>" +
                    "<base-mimic image=\"Mimic_Base.png\"/>" +
                    "</base-mimics></mapping>"));
                s.Start();
                s.Add(new ProductMimicHandler(s.UIServices));
                s.Integrate();
                IStringFeatureManager picture = s.UIServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.kFeat_BasemimageFilename));
                // Before landscape is set, the finisher entry's feature-value pair does not match,
                // so the entry with no pairs gives the base picture.
                Assert.Equal("Mimic_Base.png", picture.GetCurrentValue());

                // Setting landscape matches the first entry: its image becomes the base picture
                // and its overlay is written to kFeat_FinisherModel.
                s.SetOption(installableOption, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);
                Assert.Equal("Mimic_Finisher.png", picture.GetCurrentValue());
                Assert.Equal("Mimic_Finisher_Overlay.png", s.UIServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.kFeat_FinisherModel)).GetCurrentValue());
            }
        }
        /// <summary>
        /// Takes the place of the main window's OPEN_DIALOG taker, recording each requested dialog
        /// name and returning true so the action center reports the action as taken.
        /// </summary>
        private sealed class OpenedDialogs : Obrefen.Printers.Extensions.Common.Interfaces.IActionTaker
        {
            public readonly List<string> Dialogs = new List<string>();
            public bool TakeAction(Obrefen.Printers.Extensions.Common.Data.ActionData actionData) { Dialogs.Add(actionData.Dialog); return true; }
        }

        [Fact]
        public void Cbr_TheSummaryActionOpensTheSummaryDialogWithThePrintersRestrictions()
        {
            using (HandlerSession s = new HandlerSession().String(FeatureEnum.CBR_SUMMARY, "<p>Colour printing is restricted</p>").Start())
            {
                CbrHandler handler = s.Add(new CbrHandler(s.UIServices));
                s.UIServices.SetCbrHandler(handler);
                s.Integrate();
                // The main window takes the dialogs (WPF windows) it is asked to open.
                OpenedDialogs window = new OpenedDialogs();
                // Replacing the registered taker sends the handler's OPEN_DIALOG request to the
                // recorder instead of a window.
                s.UIServices.GetActionCenter().RegisterAndReplaceActionTaker(Obrefen.Printers.Extensions.Common.Data.ActionRequest.OPEN_DIALOG, window);

                // The summary request becomes a request to open exactly one dialog,
                // cbr-summary-dialog, and the handler returns the session's CBR_SUMMARY string
                // unchanged as the restrictions HTML.
                Assert.True(s.UIServices.GetActionCenter().TakeAction(new Obrefen.Printers.Extensions.Common.Data.ActionData() { Request = Obrefen.Printers.Extensions.Common.Data.ActionRequest.OPEN_CBR_SUMMARY_DIALOG }));
                Assert.Equal(new[] { "cbr-summary-dialog" }, window.Dialogs);
                Assert.Equal("<p>Colour printing is restricted</p>", s.UIServices.GetCbrHandler().GetRestrictionsHtml());
            }
        }

        [Fact]
        public void ManageSuggestions_TheStoredChoiceSetsTheTogglesAndOnlyAChangedChoiceIsStored()
        {
            using (HandlerSession s = new HandlerSession()
                .Start())
            {
                // ONLY_COMPLEX_SETTINGS_ENABLED is stored before the handler is created, and
                // integrating turns the repeated-settings toggle off and the complex-settings
                // toggle on from it.
                s.UserProperties.SetString("TrackUserData", "ONLY_COMPLEX_SETTINGS_ENABLED");
                ALManageSuggestionsHandler handler = s.Add(new ALManageSuggestionsHandler(s.UIServices, s.UserProperties));
                s.UIServices.SetALManageSuggestionsHandler(handler);
                s.Integrate();
                Assert.Equal(ValueEnum.ALRepetitiveSettingVal_Disabled, s.GetOption(FeatureEnum.FID_ALREPEATEDSETTING));
                Assert.Equal(ValueEnum.ALComplexSettingVal_Enabled, s.GetOption(FeatureEnum.FID_ALCOMPLEXSETTING));

                // Opened and confirmed unchanged: the stored choice is left as it is.
                s.UserProperties.Values.Remove("TrackUserData");
                // With the key removed, any write on OK would bring it back, so its absence shows
                // that an unchanged choice is not stored.
                handler.DialogIsOpening("al-manage-suggestions-dialog");
                Assert.True(handler.UserClickedOk("al-manage-suggestions-dialog"));
                Assert.False(s.UserProperties.Values.ContainsKey("TrackUserData"));

                // Flipping both toggles after the dialog opens makes OK store
                // ONLY_REPEATED_SETTINGS_ENABLED, the value for repeated on and complex off.
                handler.DialogIsOpening("al-manage-suggestions-dialog");
                s.SetOption(FeatureEnum.FID_ALREPEATEDSETTING, ValueEnum.ALRepetitiveSettingVal_Enabled);
                s.SetOption(FeatureEnum.FID_ALCOMPLEXSETTING, ValueEnum.ALComplexSettingVal_Disabled);
                Assert.True(handler.UserClickedOk("al-manage-suggestions-dialog"));
                Assert.Equal("ONLY_REPEATED_SETTINGS_ENABLED", s.UserProperties.GetString("TrackUserData"));
            }
        }
    }
}
