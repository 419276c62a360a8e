/*
 * Checks two status data sources against queue files in a temporary printer host folder and
 * against a data model built around them. The port test rewrites one queue's Port file between
 * asserts and reads the answer straight from the device status source. The model test registers
 * both sources on a DataModelInstanceClr before instantiating it, then sets features through the
 * returned manager and reads them back through the sources and the stock library services. The
 * Printer host collection keeps these tests from running in parallel with other tests in that
 * collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CoreInterop;
using Tests.Utilities;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.CoreInterop
{
    /// <summary>
    /// The printer's side of the data model: the queue's port, the LDAP server, jobs and the stock
    /// library, with the queues of the printer host stand-in.
    /// </summary>
    [Collection("Printer host")]
    public class PrinterStatusTests
    {
        /// <summary>
        /// A property bag that holds nothing: every getter throws KeyNotFoundException for the
        /// requested name and every setter discards its value, so the data sources see no stored
        /// settings.
        /// </summary>
        private sealed class NoProperties : Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterPropertyBag
        {
            public string GetString(string name) { throw new KeyNotFoundException(name); }
            public void SetString(string name, string value) { }
            public bool GetBool(string name) { throw new KeyNotFoundException(name); }
            public void SetBool(string name, bool value) { }
            public int GetInt(string name) { throw new KeyNotFoundException(name); }
            public void SetInt(string name, int value) { }
            public void SetBytes(string name, byte[] value) { }
            public Stream GetReadStream(string name) { throw new KeyNotFoundException(name); }
        }

        [Fact]
        public void QueuePort_LocalWhenTheQueuePrintsThroughACableOrAFile()
        {
            using (PrinterHostFolder oHost = new PrinterHostFolder())
            using (DeviceStatusDataSourceClr hoDeviceStatus = new DeviceStatusDataSourceClr(new NoProperties(), "Office", false))
            {
                // The same Port file is overwritten for each case, so each assert sees only the
                // lines written just before it.
                File.WriteAllLines(oHost.QueueFile("Office", "Port"), new[] { "USB001", "Local Port", "Virtual printer port for USB", "" });
                Assert.True(hoDeviceStatus.DoesQueueUseLocalPort("Office"));
                File.WriteAllLines(oHost.QueueFile("Office", "Port"), new[] { "IP_10.0.0.5", "Standard TCP/IP Port", "", "RAW" });
                Assert.False(hoDeviceStatus.DoesQueueUseLocalPort("Office"));
                // A queue with no files in the host folder also answers false rather than
                // throwing.
                Assert.False(hoDeviceStatus.DoesQueueUseLocalPort("No such queue"));
            }
        }

        [Fact]
        public void LdapJobsAndStockLibrary_ComeFromThePrintersDataInTheModel()
        {
            using (PrinterHostFolder oHost = new PrinterHostFolder())
            using (DataModelInstanceClr hoInstance = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.BUILT_IN_DATASOURCE_SET_TYPICAL, DataModelModeEnumClr.DM_MODE_DEVICE, Path.GetTempPath()))
            using (DeviceStatusDataSourceClr hoDeviceStatus = new DeviceStatusDataSourceClr(new NoProperties(), "Office", false))
            using (JobStatusDataSourceClr hoJobStatus = new JobStatusDataSourceClr(new NoProperties(), "Office", false, -1))
            {
                // Both sources are added before InstantiateDataModel, so the manager it returns is
                // built with them in place.
                hoInstance.AddDataSourceClr(hoDeviceStatus);
                hoInstance.AddDataSourceClr(hoJobStatus);
                DataModelManagerClr hoManager = hoInstance.InstantiateDataModel();

                // Before the LDAP server name feature is added and given a value, the device
                // status source reports no LDAP settings.
                Assert.False(hoDeviceStatus.GetLDAPServerSettings());
                FeatureIdentifierClr hoLdapServer = new FeatureIdentifierClr(FeatureEnum.kConfigFeatureCollection_Networking, FeatureEnum.kConfigOptionLdapServerName);
                hoManager.AddFeatureAsSupported(hoLdapServer, false);
                using (StringFeatureRefClr hoRef = (StringFeatureRefClr)hoManager.GetManagedFeatureRef(hoLdapServer))
                {
                    hoRef.SetCurrentStringValue("ldap.example.com");
                }
                // After the name is set through the manager's feature ref, the source and the
                // manager both report LDAP settings, so the source reads the value from the model.
                Assert.True(hoDeviceStatus.GetLDAPServerSettings());
                Assert.True(hoManager.GetLDAPServerSettings());

                // The queue has no printer address, so no job can be cancelled.
                Assert.False(hoJobStatus.DeleteJob("12"));
                Assert.False(hoJobStatus.DeleteJob("not a job"));

                IStockLibraryServicesClr hoStocks = hoManager.GetStockLibraryServices();
                // With no stock library features in the model, the library is unsupported and
                // loading returns 1; after the entries are set below, the same calls give true and
                // 0.
                Assert.False(hoStocks.IsStockLibrarySupported());
                Assert.Equal(1, hoStocks.LoadStockLibraryFromCacheOrDevice());
                FeatureIdentifierClr hoLibrary = new FeatureIdentifierClr(FeatureEnum.DATAPLAN_STOCK_LIBRARY);
                // Only the library root and entry 1's media type are added as supported; the loop
                // still sets entries 0 and 1.
                FeatureIdentifierClr hoSecondStockType = new FeatureIdentifierClr(FeatureEnum.DATAPLAN_STOCK_LIBRARY, 1u, FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_META_DATA_MEDIA_TYPE);
                hoManager.AddFeatureAsSupported(hoLibrary, false);
                hoManager.AddFeatureAsSupported(hoSecondStockType, false);
                foreach (uint uiStock in new uint[] { 0, 1 })
                {
                    using (OptionFeatureRefClr hoRef = (OptionFeatureRefClr)hoManager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.DATAPLAN_STOCK_LIBRARY, uiStock, FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_META_DATA_MEDIA_TYPE)))
                    {
                        // Entry 0 gets MEDIA_CUSTOM and entry 1 gets AUTO, so the live media type
                        // read further down shows which entry was used.
                        hoRef.SetCurrentOptionValue(uiStock == 0 ? ValueEnum.MEDIA_CUSTOM : ValueEnum.AUTO);
                    }
                }
                Assert.True(hoStocks.IsStockLibrarySupported());
                Assert.Equal(0, hoStocks.LoadStockLibraryFromCacheOrDevice());

                // Entry 1 is chosen with an empty FeatureIdentifierClr.
                hoStocks.UseStockFromLibrary(1, new FeatureIdentifierClr());
                FeatureIdentifierClr hoLiveType = new FeatureIdentifierClr(FeatureEnum.DESPOOLED_MEDIA_SHEET, FeatureEnum.DESPOOLED_MEDIA_SHEET_META_DATA_MEDIA_TYPE);
                hoManager.AddFeatureAsSupported(hoLiveType, false);
                using (OptionFeatureRefClr hoRef = (OptionFeatureRefClr)hoManager.GetManagedFeatureRef(hoLiveType))
                {
                    // The live media type reads AUTO, entry 1's value and not entry 0's
                    // MEDIA_CUSTOM, so UseStockFromLibrary carried the chosen entry's media type
                    // into the live feature.
                    Assert.Equal(ValueEnum.AUTO, hoRef.GetCurrentOptionValue(ValueEnum.NIL_VALUE));
                }
            }
        }
    }
}
