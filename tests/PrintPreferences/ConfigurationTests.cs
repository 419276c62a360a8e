using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using VoyagerDesktopApp;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.ViewModel;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.PrintPreferences
{
    /// <summary>
    /// The settings the queue's configuration gives, as CalvaRel stores it with the queue
    /// (BiDiDataWriter: ObrefenQueuePrePostConfiguration) and the preferences' XML configuration
    /// source reads it each time they open, by the configuration's Behavior.
    /// </summary>
    public sealed partial class PrintPreferencesTests
    {
        private static void StoreConfiguration(string sFeature, string sSetting, string sBehavior)
        {
            using (QueuePropertyBag queuePropertyBag = new QueuePropertyBag(Queue))
            {
                queuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetObrefenQueuePrePostConfiguration(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><ConfigurationPolicy><ModelName>Voyager Global PCL6</ModelName>" +
                    "<Feature Name=\"" + sFeature + "\"><Setting Name=\"" + sSetting + "\" Behavior=\"" + sBehavior + "\" /></Feature></ConfigurationPolicy>");
            }
        }

        private static IOptionFeatureManager Colour(VDDataModelManager preferences)
        {
            return Option(preferences, FeatureEnum.FEAT_COLOR_EFFECTS);
        }

        private static IOptionFeatureManager Option(VDDataModelManager preferences, FeatureEnum feature)
        {
            return preferences.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(feature));
        }

        // The preferences open in black and white and the user picks colour, which OK puts in the
        // job's ticket: next time a configured default gives way to it, an enforced default is
        // back; restoring the defaults gives the configured one.
        [Theory]
        [InlineData("Default", ValueEnum.VAL_COLOR_EFFECTS_COLOR)]
        [InlineData("EnforcedDefault", ValueEnum.VAL_COLOR_EFFECTS_GRAYSCALE)]
        public void AConfiguredDefaultColourGivesWayToTheUsersColourAndAnEnforcedOneComesBack(string sBehavior, ValueEnum eNextTime)
        {
            StoreConfiguration("Color", "Monochrome", sBehavior);
            using (VDDataModelManager preferences = OpenPreferences())
            {
                Assert.Equal(ValueEnum.VAL_COLOR_EFFECTS_GRAYSCALE, Colour(preferences).GetCurrentValue());
                Assert.False(Colour(preferences).IsRestricted());
                Colour(preferences).SetCurrentValue(ValueEnum.VAL_COLOR_EFFECTS_COLOR);
                Assert.True(preferences.OnOk());
            }

            using (VDDataModelManager reopened = OpenPreferences())
            {
                Assert.Equal(eNextTime, Colour(reopened).GetCurrentValue());
                reopened.GetManagedDataModelManager().ResetToUserDefaultValues();
                Assert.Equal(ValueEnum.VAL_COLOR_EFFECTS_GRAYSCALE, Colour(reopened).GetCurrentValue());
            }
        }

        // A configured default of a feature the driver declares (pages per sheet, the driver's first
        // value 1-up) is current while neither the job's ticket nor the user gives one, and gives
        // way to the pages per sheet the user OK'd.
        [Fact]
        public void AConfiguredDefaultOfADriversFeatureIsCurrentUntilTheUserOksAnother()
        {
            StoreConfiguration("ImagesPerPage", "6", "Default");
            using (VDDataModelManager preferences = OpenPreferences())
            {
                Assert.Equal(ValueEnum.VAL_PAGE_LAYOUT_NUP_6, Option(preferences, FeatureEnum.FEAT_NUP).GetCurrentValue());
                Option(preferences, FeatureEnum.FEAT_NUP).SetCurrentValue(ValueEnum.VAL_PAGE_LAYOUT_NUP_2);
                Assert.True(preferences.OnOk());
            }

            using (VDDataModelManager reopened = OpenPreferences())
            {
                Assert.Equal(ValueEnum.VAL_PAGE_LAYOUT_NUP_2, Option(reopened, FeatureEnum.FEAT_NUP).GetCurrentValue());
            }
        }

        // A configured 2-sided is the window's 2-sided list's value and the job's duplex each time
        // the preferences open, though the user OK'd 1-sided; an enforced setting restricts the list.
        [Theory]
        [InlineData("EnforcedDefault")]
        [InlineData("EnforcedSetting")]
        public void AConfigured2SidedIsThe2SidedListsValueEachTimeAndTheTicketsDuplex(string sBehavior)
        {
            StoreConfiguration("2-SidedPrinting", "TwoSidedLongEdge", sBehavior);
            using (VDDataModelManager preferences = OpenPreferences())
            {
                IOptionFeatureManager sides = Option(preferences, FeatureEnum.FEAT_DUPLEX);
                Assert.Equal(ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_LONG_EDGE, sides.GetCurrentValue());
                Assert.Equal(sBehavior == "EnforcedSetting", sides.GetOptionWithStateForValue(ValueEnum.VAL_1_SIDED).IsRestricted);
                sides.SetCurrentValue(ValueEnum.VAL_1_SIDED);
                Assert.True(preferences.OnOk());
            }

            using (VDDataModelManager reopened = OpenPreferences())
            {
                Assert.Equal(ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_LONG_EDGE, Option(reopened, FeatureEnum.FEAT_DUPLEX).GetCurrentValue());
                Assert.True(reopened.OnOk());
            }
            Assert.Contains("psk:TwoSidedLongEdge", File.ReadAllText(_host.QueueFile(Queue, "PrintTicket.xml")));
        }

        // A preset saved before the queue's configuration enforced 2-sided short edge (long edge,
        // 3 copies), applied from the presets list: its copies apply, and the enforced short edge
        // stays the 2-sided list's value and the job's ticket's.
        [Fact]
        public void APresetLeavesThe2SidedTheConfigurationEnforcesAndAppliesItsCopies()
        {
            ISavedSettingsServicesClr savedSettings = _dataModelManager.GetManagedDataModelManager();
            Option(FeatureEnum.FEAT_DUPLEX).SetCurrentValue(ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_LONG_EDGE);
            _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_COPIES)).SetCurrentValue(3);
            FeatureIdentifierClr preset = savedSettings.InitializeSavedSettingForAdd();
            Assert.True(savedSettings.SaveSavedSettingsInStore(preset, new List<FeatureIdentifierClr> { new FeatureIdentifierClr(FeatureEnum.FEAT_DUPLEX), new FeatureIdentifierClr(FeatureEnum.FEAT_COPIES) }));
            savedSettings.CommitSavedSettingsChanges();

            // A printer that also offers short edge.
            string capabilities = _host.QueueFile(Queue, "PrintCapabilities.xml");
            File.WriteAllText(capabilities, File.ReadAllText(capabilities).Replace("<psf:Option name=\"psk:TwoSidedLongEdge\"", "<psf:Option name=\"psk:TwoSidedShortEdge\" /><psf:Option name=\"psk:TwoSidedLongEdge\""));
            StoreConfiguration("2-SidedPrinting", "TwoSidedShortEdge", "EnforcedSetting");
            using (VDDataModelManager preferences = OpenPreferences())
            {
                Assert.True(preferences.GetManagedDataModelManager().LoadSavedSettingsFromStore(preset));
                Assert.Equal(ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_SHORT_EDGE, Option(preferences, FeatureEnum.FEAT_DUPLEX).GetCurrentValue());
                Assert.Equal(3, preferences.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_COPIES)).GetCurrentValue());
                Assert.True(preferences.OnOk());
            }
            string ticket = File.ReadAllText(_host.QueueFile(Queue, "PrintTicket.xml"));
            Assert.Contains("psk:TwoSidedShortEdge", ticket);
            Assert.Contains("<psf:Value xsi:type=\"xsd:integer\">3</psf:Value>", ticket);
        }

        // An enforced black and white: colour is restricted, and the colour tile's info button and
        // the restriction summary (as UIManager.Initialize makes it, on UIData.xml) say that the
        // administrator enforces it.
        [Fact]
        public void AnEnforcedColourSettingIsRestrictedAndTheInfoButtonAndRestrictionSummarySaySo()
        {
            StoreConfiguration("Color", "Monochrome", "EnforcedSetting");
            using (VDDataModelManager preferences = OpenPreferences())
            {
                IOptionFeatureManager colour = Colour(preferences);
                Assert.Equal(ValueEnum.VAL_COLOR_EFFECTS_GRAYSCALE, colour.GetCurrentValue());
                Assert.True(colour.IsRestricted());
                Assert.True(colour.GetOptionWithStateForValue(ValueEnum.VAL_COLOR_EFFECTS_COLOR).IsRestricted);
                Assert.False(colour.GetOptionWithStateForValue(ValueEnum.VAL_COLOR_EFFECTS_GRAYSCALE).IsRestricted);

                IFeatureManagerProvider features = preferences.GetFeatureManagerProvider();
                UIServices uiServices = new UIServices(new MoleculeContainerManager(), null, features, preferences.GetTransactionServices(), _driverEvent.DriverProperties, _driverEvent.Queue);
                uiServices.SetStringRequestManager(new StringRequestManager(preferences.GetStringOverrideUtility(), features));
                uiServices.SetProductDataUtility(preferences.GetProductDataUtility());
                uiServices.SetUIBuilder(new XmlUIBuilder(new ResourceManager(Program.GetName().Name + ".g", Program).GetStream("uidata.xml"), uiServices));
                RestrictionSummaryUtility summary = new RestrictionSummaryUtility(uiServices, preferences);
                uiServices.SetRestrictionSummaryUtility(summary);

                Assert.Equal(TextResources.IDS_ENFORCED_BY_ADMIN, summary.GetLocalizedInfoButtonDisplayString(colour.GetFeature(), colour.GetConfigRestrictionMessage()));
                Assert.Equal(TextResources.IDS_ENFORCED_BY_ADMIN, summary.GetLocalizedInfoButtonDisplayString(colour.GetFeature(),
                    colour.GetOptionWithStateForValue(ValueEnum.VAL_COLOR_EFFECTS_COLOR).InfoBtnMsg));
                Assert.Equal(TextResources.IDS_ENFORCED_BY_ADMINISTRATOR, summary.GetRestrictionSummaries().Single().Line1);
            }
        }
    }
}
