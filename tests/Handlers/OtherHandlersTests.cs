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
    /// destination, EarthSmart, custom values, job notification and product mimic (001).
    /// </summary>
    public class OtherHandlersTests
    {
        private static IOptionFeatureManager Manager(HandlerSession s, FeatureEnum feature)
        {
            return s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(feature));
        }

        [Fact]
        public void BiDiRefresh_TheRefreshChoiceSetsTheIntervalAndSystemManagedMakesBiDiAutomatic()
        {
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
                Assert.Equal(ValueEnum.CLIENT_BR_NORMAL, refresh.GetCurrentValue());

                refresh.SetCurrentValue(ValueEnum.CLIENT_BR_FAST);
                Assert.Equal(5, interval.GetCurrentValue());
                interval.SetCurrentValue(10);
                Assert.Equal(ValueEnum.CLIENT_BR_MEDIUM, refresh.GetCurrentValue());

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
            using (HandlerSession s = new HandlerSession()
                .Option(new FeatureIdentifierClr(FeatureEnum.DEVICE_CONFIGURATION, FeatureEnum.FINISHER_CONFIGURATION), ValueEnum.FINISHER_CONFIG_7824, ValueEnum.FINISHER_CONFIG_7942)
                .Option(new FeatureIdentifierClr(FeatureEnum.DEVICE_CONFIGURATION, FeatureEnum.FINISHER_TYPE), ValueEnum.FINISHER_TYPE_A, ValueEnum.FINISHER_TYPE_B))
            {
                s.DriverProperties.SetBytes("ProductData.xml", System.Text.Encoding.UTF8.GetBytes(
                    "<ProductData><capabilities><OutputDestinationStringOverrideAlgorithm>ProductionWithInserter</OutputDestinationStringOverrideAlgorithm></capabilities></ProductData>"));
                s.Start();
                s.Add(new OutputDestinationHandler(s.UIServices));
                s.Integrate();
                Obrefen.Printers.Extensions.Common.ViewModel.StringRequestManager strings = s.UIServices.GetStringRequestManager();
                Obrefen.Printers.Extensions.Common.Data.StringData label = new Obrefen.Printers.Extensions.Common.Data.StringData("IDS_TOP_TRAY", Obrefen.Printers.Extensions.Common.Data.StringRequest.OUTPUT_DESTINATION);

                Assert.True(strings.UpdateDisplayString(label, new FeatureIdentifierClr(FeatureEnum.FEAT_MS_ORIENTATION), ValueEnum.OUTPUT_TOP_TRAY));
                Assert.Equal(VoyagerDesktopUIServices.TextResources.TextResources.IDS_FINISHER_A_TOP_TRAY, label.DisplayString);
                s.SetOption(new FeatureIdentifierClr(FeatureEnum.DEVICE_CONFIGURATION, FeatureEnum.FINISHER_TYPE), ValueEnum.FINISHER_TYPE_B);
                Assert.True(strings.UpdateDisplayString(label, new FeatureIdentifierClr(FeatureEnum.FEAT_MS_ORIENTATION), ValueEnum.OUTPUT_TOP_TRAY));
                Assert.Equal(VoyagerDesktopUIServices.TextResources.TextResources.IDS_FINISHER_B_TOP_TRAY, label.DisplayString);
            }
        }
    }
}
