/*
 * Drives the native data model through its managed wrappers, checking how values from data sources
 * and imports reach features and how changes go back out. A test builds a DataModelInstanceClr,
 * adds data sources with AddDataSourceClr before InstantiateDataModel, declares features supported
 * where no source does, and reads and writes values through feature refs built from
 * FeatureIdentifierClr paths (feature, list index, member feature). The feature refs, sources and
 * instances are disposable; the tests release them with using blocks or collect them in an owned
 * list that a finally block disposes. The model built in the constructor serves the job-status
 * test, while the other tests build their own models, so each test's state stays separate.
 */
using System;
using System.Collections.Generic;
using CoreInterop;
using Xunit;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.FeatureServicesEnumsClr;
using static ObbeNo.ObserverEnumsClr;
using VoyagerDesktopUtilities.PrintTicketUtilities;

namespace Tests.CoreInterop
{
    /// <summary>
    /// What the data sources and imports bring into the data model, through the model as the
    /// programs join it.
    /// </summary>
    public class DataSourceTests : IDisposable
    {
        /// <summary>
        /// xUnit creates the class anew for each test, so every test gets a fresh instance and
        /// manager; only the job-status test uses them.
        /// </summary>
        private readonly DataModelInstanceClr m_Instance;
        private readonly DataModelManagerClr m_Manager;

        public DataSourceTests()
        {
            m_Instance = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.BUILT_IN_DATASOURCE_SET_TYPICAL, DataModelModeEnumClr.DM_MODE_DOCUMENT, System.IO.Path.GetTempPath());
            // ReadyToUseDataModel comes after InstantiateDataModel here and in the tests that call
            // it.
            m_Manager = m_Instance.InstantiateDataModel();
            m_Instance.ReadyToUseDataModel();
        }

        public void Dispose()
        {
            m_Instance.Dispose();
        }

        [Fact]
        public void JobStatusPayload_RaisesTheJobStatusEventWithTheJobInTheList()
        {
            // One job: id 42, a name holding an &amp; entity, state 5, two state reasons, a user,
            // and a creation time with a +01:00 offset.
            const string sPayload =
                "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                "<GetPrintJobsResponse version=\"2.0\"><job-object-attributes syntax=\"1setOf\">" +
                "<value syntax=\"collection\"><job-id syntax=\"integer\">42</job-id>" +
                "<job-name syntax=\"name\" xml:space=\"preserve\">Report &amp; notes</job-name>" +
                "<job-state syntax=\"enum\">5</job-state>" +
                "<job-state-reasons syntax=\"1setOf\"><value syntax=\"keyword\">job-printing</value><value syntax=\"keyword\">job-canceled-by-user</value></job-state-reasons>" +
                "<job-originating-user-name syntax=\"name\" xml:space=\"preserve\">ann</job-originating-user-name>" +
                "<date-time-at-creation syntax=\"dateTime\">2024-03-01T10:15:00+01:00</date-time-at-creation></value>" +
                "</job-object-attributes></GetPrintJobsResponse>";
            List<string> seen = new List<string>();
            // The observer reads job 0's name inside the callback, so the list records what the
            // model held when JOB_STATUS fired. Disposing the registration at the end of the using
            // stops later changes from adding entries.
            using (m_Manager.RegisterObserver((e, p) => seen.Add(JobName(0)), EventEnum.JOB_STATUS, ObserverPriorityEnum.ArchWireData))
            {
                m_Manager.ImportBELMERENJobStatus(sPayload);
            }

            // Exactly one event fired, and the name was read with the entity decoded to "&".
            Assert.Equal(new[] { "Report & notes" }, seen);
            using (IntegerFeatureRefClr hoId = (IntegerFeatureRefClr)m_Manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS, 0u, FeatureEnum.BIDI_JOBID)))
            using (OptionFeatureRefClr hoStatus = (OptionFeatureRefClr)m_Manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS, 0u, FeatureEnum.BIDI_JOBSTATUS)))
            using (ListOfOptionsFeatureRefClr hoReasons = (ListOfOptionsFeatureRefClr)m_Manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS, 0u, FeatureEnum.BIDI_JOBSTATEREASONS)))
            using (DateTimeFeatureRefClr hoStart = (DateTimeFeatureRefClr)m_Manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS, 0u, FeatureEnum.BIDI_STARTTIME)))
            {
                Assert.Equal(42, hoId.GetCurrentIntegerValue(0));
                // Job state 5 becomes JOB_STATUS_PROCESSING; INVALID would be returned had the
                // option no value.
                Assert.Equal(ValueEnum.JOB_STATUS_PROCESSING, hoStatus.GetCurrentOptionValue(ValueEnum.INVALID));
                // The reasons keep the payload's order: job-printing, then job-canceled-by-user.
                Assert.Equal(new List<ValueEnum> { ValueEnum.JOBSTATUSREASONS_PRINTING, ValueEnum.JOBSTATUSREASONS_JOBCANCELLEDBYUSER }, hoReasons.GetCurrentListOfOptionsValue(new List<ValueEnum>()));
                bool fIsSpecified = false;
                // The call sets fIsSpecified to tell whether a time is present.
                using (UtcTimeClr hoTime = hoStart.GetCurrentDateTimeValue(ref fIsSpecified))
                {
                    Assert.True(fIsSpecified);
                    // 10:15 at +01:00 is 09:15 UTC. Both sides convert that to the test machine's
                    // zone and show only year and hour:minute, so the check passes in any time
                    // zone.
                    Assert.Equal(new DateTimeOffset(2024, 3, 1, 9, 15, 0, TimeSpan.Zero).UtcDateTime.ToLocalTime().ToString("yyyy HH:mm"), hoTime.FormatTimeInCurrentTimeZone("%Y %H:%M"));
                }
            }
        }

        /// <summary>
        /// A user's property bag in memory.
        /// </summary>
        private sealed class MemoryPropertyBag : Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterPropertyBag
        {
            /// <summary>
            /// Every value is kept as text, whatever its type.
            /// </summary>
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

            /// <summary>
            /// A missing name throws KeyNotFoundException.
            /// </summary>
            public string GetString(string name) => Values[name];
            public void SetString(string name, string value) => Values[name] = value;
            /// <summary>
            /// SetBool stores "True" or "False", which bool.Parse reads back.
            /// </summary>
            public bool GetBool(string name) => bool.Parse(GetString(name));
            public void SetBool(string name, bool value) => SetString(name, value.ToString());
            public int GetInt(string name) => int.Parse(GetString(name));
            public void SetInt(string name, int value) => SetString(name, value.ToString());
            public void SetBytes(string name, byte[] value) => SetString(name, Convert.ToBase64String(value));
            /// <summary>
            /// Returns the UTF-8 bytes of the stored text, so bytes set through SetBytes read back
            /// as their Base64 text.
            /// </summary>
            public System.IO.Stream GetReadStream(string name) => new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(GetString(name)));
        }

        /// <summary>
        /// Shared by the preset tests; PresetModel declares it supported with portrait and
        /// landscape.
        /// </summary>
        private static readonly FeatureIdentifierClr Orientation = new FeatureIdentifierClr(FeatureEnum.FEAT_MS_ORIENTATION);

        /// <summary>
        /// Each call builds a new model whose saved-settings source reads and writes oUser. The
        /// second bag is new each time, so only oUser carries presets from one model to the next.
        /// The instance and source go into owned because the caller disposes them after the
        /// assertions.
        /// </summary>
        private static DataModelManagerClr PresetModel(MemoryPropertyBag oUser, List<IDisposable> owned)
        {
            DataModelInstanceClr hoInstance = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.BUILT_IN_DATASOURCE_SET_TYPICAL, DataModelModeEnumClr.DM_MODE_DOCUMENT, System.IO.Path.GetTempPath());
            SavedSettingsDataSourceClr hoSavedSettings = new SavedSettingsDataSourceClr(oUser, new MemoryPropertyBag(), "<SavedSettingsStore/>");
            owned.Add(hoInstance);
            owned.Add(hoSavedSettings);
            hoInstance.AddDataSourceClr(hoSavedSettings);
            DataModelManagerClr hoManager = hoInstance.InstantiateDataModel();
            hoManager.AddOptionFeatureAsSupported(Orientation, new List<ValueEnum> { ValueEnum.VAL_MS_ORIENTATION_PORTRAIT, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE }, false);
            return hoManager;
        }

        private static void SetOption(DataModelManagerClr hoManager, FeatureIdentifierClr hoFeature, ValueEnum eValue)
        {
            using (OptionFeatureRefClr hoRef = (OptionFeatureRefClr)hoManager.GetManagedFeatureRef(hoFeature))
            {
                hoRef.SetCurrentOptionValue(eValue);
            }
        }

        [Fact]
        public void Presets_AreSavedListedAndApplied()
        {
            // oUser is the one store both models share.
            MemoryPropertyBag oUser = new MemoryPropertyBag();
            List<IDisposable> owned = new List<IDisposable>();
            try
            {
                DataModelManagerClr hoManager = PresetModel(oUser, owned);
                // Landscape is set before the preset is created, so the preset captures it.
                SetOption(hoManager, Orientation, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);
                // Returns the identifier of the new, not yet saved item; its name is a member
                // feature under that identifier.
                FeatureIdentifierClr hoNew = hoManager.InitializeSavedSettingForAdd();
                using (StringFeatureRefClr hoName = (StringFeatureRefClr)hoManager.GetManagedFeatureRef(new FeatureIdentifierClr(hoNew, FeatureEnum.FEATURE_ID_CURRENT_USER_SPECIFIED_SETTING_NAME)))
                {
                    hoName.SetCurrentStringValue("Landscape");
                }
                // Only the listed features, here just Orientation, are saved in the preset.
                Assert.True(hoManager.SaveSavedSettingsInStore(hoNew, new List<FeatureIdentifierClr> { Orientation }));
                hoManager.CommitSavedSettingsChanges();

                // A second model over the same oUser must find the preset, so it persisted through
                // the property bag rather than in the first model's memory.
                DataModelManagerClr hoLater = PresetModel(oUser, owned);
                FeatureIdentifierClr hoFirst = new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_CURRENT_SAVED_SETTING_ITEM_INDEX, 0u);
                Assert.True(hoLater.IsSavedSettingsInStore(hoFirst));
                // Index 1 is absent, so the store holds exactly the one preset.
                Assert.False(hoLater.IsSavedSettingsInStore(new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_CURRENT_SAVED_SETTING_ITEM_INDEX, 1u)));
                using (StringFeatureRefClr hoName = (StringFeatureRefClr)hoLater.GetManagedFeatureRef(new FeatureIdentifierClr(hoFirst, FeatureEnum.FEATURE_ID_CURRENT_USER_SPECIFIED_SETTING_NAME)))
                {
                    Assert.Equal("Landscape", hoName.GetCurrentStringValue(""));
                }
                // Portrait is set first, so the later load has to change the value back to
                // landscape.
                SetOption(hoLater, Orientation, ValueEnum.VAL_MS_ORIENTATION_PORTRAIT);
                Assert.True(hoLater.LoadSavedSettingsFromStore(hoFirst));
                using (OptionFeatureRefClr hoRef = (OptionFeatureRefClr)hoLater.GetManagedFeatureRef(Orientation))
                {
                    Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE, hoRef.GetCurrentOptionValue(ValueEnum.NIL_VALUE));
                }
            }
            finally
            {
                // Runs even when an assertion fails, disposing everything both PresetModel calls
                // created.
                owned.ForEach(o => o.Dispose());
            }
        }

        /// <summary>
        /// Reads the name of the in-progress job at index uiJob; returns "" when the name is
        /// unspecified.
        /// </summary>
        private string JobName(uint uiJob)
        {
            using (StringFeatureRefClr hoName = (StringFeatureRefClr)m_Manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS, uiJob, FeatureEnum.BIDI_JOBNAME)))
            {
                return hoName.GetCurrentStringValue("");
            }
        }

        /// <summary>
        /// Shared by Capabilities and Ticket, so the psf, psk, ns0000, xsi and xsd prefixes in both
        /// resolve to the same namespaces.
        /// </summary>
        private const string PrintSchemaNamespaces = "xmlns:psf=\"http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework\" xmlns:psk=\"http://schemas.microsoft.com/windows/2003/08/printing/printschemakeywords\" xmlns:ns0000=\"http://xml.namespaces.xerox.com/enterprise/print/driver/native/printSchemaPrivateKeywords/2006/11\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"";

        /// <summary>
        /// Offers PageOrientation with Portrait and Landscape, copies from 1 to 999, and a
        /// parameter that carries the complete-doc settings text.
        /// </summary>
        private static readonly string Capabilities = "<psf:PrintCapabilities " + PrintSchemaNamespaces + " version=\"1\">"
            + "<psf:Feature name=\"psk:PageOrientation\">" + DisplayedOption("Portrait") + DisplayedOption("Landscape") + "</psf:Feature>"
            + "<psf:ParameterDef name=\"psk:JobCopiesAllDocuments\"><psf:Property name=\"psf:MinValue\"><psf:Value xsi:type=\"xsd:integer\">1</psf:Value></psf:Property>"
            + "<psf:Property name=\"psf:MaxValue\"><psf:Value xsi:type=\"xsd:integer\">999</psf:Value></psf:Property></psf:ParameterDef>"
            + "<psf:ParameterDef name=\"ns0000:JobObrefenCompleteDocSettings\"/>"
            + "</psf:PrintCapabilities>";

        private static string DisplayedOption(string sOption)
        {
            // The display name is the option name itself; for example, "Portrait" gives
            // psk:Portrait shown as "Portrait".
            return "<psf:Option name=\"psk:" + sOption + "\" constrained=\"psk:None\"><psf:Property name=\"psk:DisplayName\"><psf:Value xsi:type=\"xsd:string\">" + sOption + "</psf:Value></psf:Property></psf:Option>";
        }

        /// <summary>
        /// sCompleteDocSettings goes in as it is; a Base64 string needs no XML escaping, and ""
        /// gives an empty value.
        /// </summary>
        private static string Ticket(string sOrientation, int iCopies, string sCompleteDocSettings)
        {
            return "<psf:PrintTicket " + PrintSchemaNamespaces + " version=\"1\">"
                + "<psf:Feature name=\"psk:PageOrientation\"><psf:Option name=\"psk:" + sOrientation + "\"/></psf:Feature>"
                + "<psf:ParameterInit name=\"psk:JobCopiesAllDocuments\"><psf:Value xsi:type=\"xsd:integer\">" + iCopies + "</psf:Value></psf:ParameterInit>"
                + "<psf:ParameterInit name=\"ns0000:JobObrefenCompleteDocSettings\"><psf:Value xsi:type=\"xsd:string\">" + sCompleteDocSettings + "</psf:Value></psf:ParameterInit>"
                + "</psf:PrintTicket>";
        }

        /// <summary>
        /// Starts from empty settings, sets one job-level option and returns the Base64 form that
        /// Ticket embeds.
        /// </summary>
        private static string CompleteDocSettings(FeatureEnum eFeature, ValueEnum eValue)
        {
            using (JobObrefenCompleteDocSettingsClr hoSettings = new JobObrefenCompleteDocSettingsClr(""))
            {
                hoSettings.SetJobLevelOptionValue(eFeature, eValue);
                return hoSettings.GetBase64EncodedCompleteDocSettings();
            }
        }

        [Fact]
        public void PrintTicket_ValuesReachTheModelAndChangedValuesAreWrittenBackOnApply()
        {
            // FEAT_ORIENTATION, not the FEAT_MS_ORIENTATION of the preset tests, is what the
            // ticket's PageOrientation feeds.
            FeatureIdentifierClr hoOrientation = new FeatureIdentifierClr(FeatureEnum.FEAT_ORIENTATION);
            FeatureIdentifierClr hoCopies = new FeatureIdentifierClr(FeatureEnum.FEAT_COPIES);
            FeatureIdentifierClr hoBooklet = new FeatureIdentifierClr(FeatureEnum.FEAT_BOOKLET);
            using (DataModelInstanceClr hoInstance = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.BUILT_IN_DATASOURCE_SET_TYPICAL, DataModelModeEnumClr.DM_MODE_DOCUMENT, System.IO.Path.GetTempPath()))
            using (PrintTicketDataSourceClr hoPrintTicket = new PrintTicketDataSourceClr(Ticket("Landscape", 2, CompleteDocSettings(FeatureEnum.FEAT_BOOKLET, ValueEnum.BOOKLET_4UP)), Capabilities))
            {
                hoInstance.AddDataSourceClr(hoPrintTicket);
                DataModelManagerClr hoManager = hoInstance.InstantiateDataModel();
                hoInstance.ReadyToUseDataModel();

                using (OptionFeatureRefClr hoRef = (OptionFeatureRefClr)hoManager.GetManagedFeatureRef(hoOrientation))
                {
                    Assert.Equal(ValueEnum.VAL_ORIENTATION_LANDSCAPE, hoRef.GetCurrentOptionValue(ValueEnum.NIL_VALUE));
                    hoRef.SetCurrentOptionValue(ValueEnum.VAL_ORIENTATION_PORTRAIT);
                }
                using (IntegerFeatureRefClr hoRef = (IntegerFeatureRefClr)hoManager.GetManagedFeatureRef(hoCopies))
                {
                    Assert.Equal(2, hoRef.GetCurrentIntegerValue(0));
                    hoRef.SetCurrentIntegerValue(5);
                }
                using (OptionFeatureRefClr hoRef = (OptionFeatureRefClr)hoManager.GetManagedFeatureRef(hoBooklet))
                {
                    // The booklet value comes from the decoded complete-doc settings, as the
                    // capabilities have no booklet feature.
                    Assert.Equal(ValueEnum.BOOKLET_4UP, hoRef.GetCurrentOptionValue(ValueEnum.NIL_VALUE));
                    hoRef.SetCurrentOptionValue(ValueEnum.BOOKLET_8UP);
                }
                ApplyChangesResultEnum eResult = ApplyChangesResultEnum.FS_APPLY_SUCCESS;
                // ApplyChanges returns whether it succeeded and reports the detail through
                // eResult.
                Assert.True(hoManager.ApplyChanges(ref eResult));

                // The updated ticket is parsed again against the same capabilities, so its values
                // can be read back by feature name.
                XmlOnlyPrintTicket oWritten = new XmlOnlyPrintTicket(hoPrintTicket.GetXmlForUpdatedPrintTicket(), Capabilities, AbstractPrintTicketForUseWithAppAndDriverType.E_PT_NOT_FOR_USE_WITH_PSA, false);
                Assert.Equal("Portrait", oWritten.GetCurrentValueOptionFeature("PageOrientation"));
                Assert.Equal(5, oWritten.GetCurrentValueIntegerFeature("JobCopiesAllDocuments"));
                // The booklet change is checked inside the rewritten complete-doc settings, not in
                // the ticket's features.
                using (JobObrefenCompleteDocSettingsClr hoSettings = new JobObrefenCompleteDocSettingsClr(oWritten.GetCurrentValueBase64EncodedCompleteDocSettings()))
                {
                    Assert.Equal(ValueEnum.BOOKLET_8UP, hoSettings.GetJobLevelOptionValue(FeatureEnum.FEAT_BOOKLET));
                }
                // The value id maps back to the ticket keyword psk:Portrait.
                Assert.Contains("psk:Portrait", hoManager.GetPrintTicketIdentifiersForValueId(new ValueIdClr(ValueEnum.VAL_ORIENTATION_PORTRAIT)));
            }
        }

        /// <summary>
        /// Puts the bytes of the sample driver's Product.xcp into a property bag and builds the
        /// driver source over it; eDataSet chooses what the source brings into the model.
        /// </summary>
        private static DriverPropertyBagDataSourceClr SampleDriver(DriverPropertyBagDataSetEnumClr eDataSet)
        {
            Tests.Handlers.MemoryPropertyBag oDriverProperties = new Tests.Handlers.MemoryPropertyBag();
            oDriverProperties.SetBytes("Product.xcp", System.IO.File.ReadAllBytes(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Utilities", "Data", "Host", "Drivers", "Voyager Global PCL6", "Product.xcp")));
            return new DriverPropertyBagDataSourceClr(eDataSet, oDriverProperties, null, ValueEnum.value_id_enum_core_exchange_device_source_empty);
        }

        [Fact]
        public void DriverXcap_TheDriversBoundsHoldTheJobsTicketValueIsKeptAndTheIgnoringDataSetDeclaresNothing()
        {
            // As 008 joins them: the job's ticket before the driver's data.
            using (DataModelInstanceClr hoInstance = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.BUILT_IN_DATASOURCE_SET_TYPICAL, DataModelModeEnumClr.DM_MODE_DOCUMENT, System.IO.Path.GetTempPath()))
            using (PrintTicketDataSourceClr hoPrintTicket = new PrintTicketDataSourceClr(Ticket("Portrait", 1, CompleteDocSettings(FeatureEnum.FEAT_STAPLE, ValueEnum.FS_STAPLE_2)), Capabilities))
            using (DriverPropertyBagDataSourceClr hoDriver = SampleDriver(DriverPropertyBagDataSetEnumClr.PollerDataModelPlusProductMimicDataModel))
            {
                hoInstance.AddDataSourceClr(hoPrintTicket);
                hoInstance.AddDataSourceClr(hoDriver);
                DataModelManagerClr hoManager = hoInstance.InstantiateDataModel();
                hoInstance.ReadyToUseDataModel();

                using (OptionFeatureRefClr hoStaple = (OptionFeatureRefClr)hoManager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEAT_STAPLE)))
                {
                    // The capabilities have no staple feature, so the driver data alone supplies
                    // these three values.
                    Assert.Equal(new List<ValueEnum> { ValueEnum.FS_UNSPECIFIED, ValueEnum.FS_STAPLE_1, ValueEnum.FS_STAPLE_2 }, hoStaple.GetSupportedOptionValues());
                    // The ticket's two staples survive because the driver's values include
                    // FS_STAPLE_2.
                    Assert.Equal(ValueEnum.FS_STAPLE_2, hoStaple.GetCurrentOptionValue(ValueEnum.NIL_VALUE));
                }
                using (StringFeatureRefClr hoUserId = (StringFeatureRefClr)hoManager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEATURE_USER_ID)))
                {
                    // The 33-character id is not kept. The value then reads "" instead of the
                    // default "-", so the feature holds an empty value rather than none.
                    hoUserId.SetCurrentStringValue(new string('1', 33));
                    Assert.Equal("", hoUserId.GetCurrentStringValue("-"));
                }
                using (IntegerFeatureRefClr hoHigh = (IntegerFeatureRefClr)hoManager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.FEAT_UI_WHITE_PASS_RANGE_HIGH)))
                {
                    // 7 is not kept; the value reads 0 rather than the default -1.
                    hoHigh.SetCurrentIntegerValue(7);
                    Assert.Equal(0, hoHigh.GetCurrentIntegerValue(-1));
                }
                // A text the job holds in a collection starts unspecified.
                using (StringFeatureRefClr hoSaveName = (StringFeatureRefClr)hoManager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.COMPLEX_FEATURE_JOB_SAVE, FeatureEnum.COMPLEX_FEATURE_JOB_SAVE_DETAILS, FeatureEnum.SIMPLE_FEATURE_SAVED_JOB_NAME)))
                {
                    // Supported, yet reading the default shows there is no value; the identifier
                    // walks two collection levels down to the name.
                    Assert.True(hoSaveName.IsSupported());
                    Assert.Equal("-", hoSaveName.GetCurrentStringValue("-"));
                }
            }
            using (DataModelInstanceClr hoInstance = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.BUILT_IN_DATASOURCE_SET_TYPICAL, DataModelModeEnumClr.DM_MODE_DOCUMENT, System.IO.Path.GetTempPath()))
            using (DriverPropertyBagDataSourceClr hoDriver = SampleDriver(DriverPropertyBagDataSetEnumClr.IGNORE_XCAP_AND_CONSTRAINTS_IN_DRIVER_PROPERTY_BAG))
            {
                hoInstance.AddDataSourceClr(hoDriver);
                // With the ignoring data set and no other source, staple is not supported even
                // before ReadyToUseDataModel.
                Assert.False(hoInstance.InstantiateDataModel().IsSupported(new FeatureIdentifierClr(FeatureEnum.FEAT_STAPLE)));
            }
        }

        [Fact]
        public void PrintTicket_TheFaxRecipientsTravelWithTheJob()
        {
            // The public doc-settings parameter is added before the closing tag, while the
            // starting ticket has no such parameter.
            string sCapabilities = Capabilities.Replace("</psf:PrintCapabilities>", "<psf:ParameterDef name=\"ns0000:JobObrefenPublicDocSettings\"/></psf:PrintCapabilities>");
            FeatureIdentifierClr hoRecipients = new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FEATURE_RECIPIENTLIST);
            FeatureIdentifierClr hoName = new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FEATURE_RECIPIENTLIST, 0u, FeatureEnum.FEATURE_NAME);
            // Both refs name members of recipient 0 in the job's recipient list.
            FeatureIdentifierClr hoNumber = new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FEATURE_RECIPIENTLIST, 0u, FeatureEnum.FEATURE_FAX_ADDRESS_FAXNUMBER);
            // Starts without recipients; the first pass replaces it with the ticket written back
            // after ApplyChanges.
            string sTicket = Ticket("Portrait", 1, "");
            // Pass 0 enters a recipient and keeps the updated ticket. Pass 1 builds a fresh model
            // from that ticket alone, so only the ticket can carry the recipient.
            for (int iJob = 0; iJob < 2; iJob++)
            {
                using (DataModelInstanceClr hoInstance = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.BUILT_IN_DATASOURCE_SET_TYPICAL, DataModelModeEnumClr.DM_MODE_DOCUMENT, System.IO.Path.GetTempPath()))
                using (PrintTicketDataSourceClr hoPrintTicket = new PrintTicketDataSourceClr(sTicket, sCapabilities))
                {
                    hoInstance.AddDataSourceClr(hoPrintTicket);
                    DataModelManagerClr hoManager = hoInstance.InstantiateDataModel();
                    hoInstance.ReadyToUseDataModel();
                    Assert.True(hoManager.IsSupported(hoRecipients));
                    using (ListOfValuesRefClr hoList = (ListOfValuesRefClr)hoManager.GetManagedFeatureRef(hoRecipients))
                    using (StringFeatureRefClr hoNameRef = (StringFeatureRefClr)hoManager.GetManagedFeatureRef(hoName))
                    using (StringFeatureRefClr hoNumberRef = (StringFeatureRefClr)hoManager.GetManagedFeatureRef(hoNumber))
                    {
                        // The fax screen enters a recipient; the job printed with the ticket has it.
                        if (iJob == 0)
                        {
                            Assert.Equal(0u, hoList.GetNumberOfListOfValuesItems());
                            hoNameRef.SetCurrentStringValue("Accounts");
                            hoNumberRef.SetCurrentStringValue("555 0100");
                            ApplyChangesResultEnum eResult = ApplyChangesResultEnum.FS_APPLY_SUCCESS;
                            Assert.True(hoManager.ApplyChanges(ref eResult));
                            // The updated ticket is taken before the using blocks dispose the
                            // source; continue skips the checks meant for pass 1.
                            sTicket = hoPrintTicket.GetXmlForUpdatedPrintTicket();
                            continue;
                        }
                        // The second model reads one recipient from the ticket, with the name and
                        // number entered in pass 0.
                        Assert.Equal(1u, hoList.GetNumberOfListOfValuesItems());
                        Assert.Equal("Accounts", hoNameRef.GetCurrentStringValue(""));
                        Assert.Equal("555 0100", hoNumberRef.GetCurrentStringValue(""));
                    }
                }
            }
        }

        /// <summary>
        /// A printer query for the queue Office with the duplex-unit and tray values placed into
        /// installable-options; for example, ("installed", "3-trays").
        /// </summary>
        private static string AutoConfig(string sDuplexUnit, string sTrays)
        {
            return "<PrinterQuery><printer-name>Office</printer-name><installable-options-actual-col>"
                + "<installable-duplex-unit-actual>" + sDuplexUnit + "</installable-duplex-unit-actual>"
                + "<installable-input-paper-trays-actual>" + sTrays + "</installable-input-paper-trays-actual>"
                + "</installable-options-actual-col><_DriverPrivateAdditions_><AutoConfigStatus>1</AutoConfigStatus></_DriverPrivateAdditions_></PrinterQuery>";
        }

        [Fact]
        public void XsdfImport_TakesThePrintersConfigurationAndRefusesAValueTheFeatureDoesNotSupport()
        {
            FeatureIdentifierClr hoDuplexUnit = new FeatureIdentifierClr(FeatureEnum.FEAT_DEV_INSTALLABLE_DUPLEX_UNIT);
            FeatureIdentifierClr hoTrays = new FeatureIdentifierClr(FeatureEnum.FEAT_DEV_INSTALLABLE_INPUT_PAPER_TRAYS);
            // Device mode, unlike the document-mode models of the other tests.
            using (DataModelInstanceClr hoInstance = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.BUILT_IN_DATASOURCE_SET_TYPICAL, DataModelModeEnumClr.DM_MODE_DEVICE, System.IO.Path.GetTempPath()))
            {
                DataModelManagerClr hoManager = hoInstance.InstantiateDataModel();
                hoManager.AddOptionFeatureAsSupported(hoDuplexUnit, new List<ValueEnum> { ValueEnum.VAL_DUPLEX_UNIT_INSTALLED, ValueEnum.VAL_DUPLEX_UNIT_NOT_INSTALLED }, false);
                hoManager.AddOptionFeatureAsSupported(hoTrays, new List<ValueEnum> { ValueEnum.VAL_2_PAPER_TRAYS, ValueEnum.VAL_3_PAPER_TRAYS, ValueEnum.VAL_3_EXTRA_PAPER_TRAYS }, false);

                // True when every value is taken: "installed" becomes VAL_DUPLEX_UNIT_INSTALLED
                // and "3-trays" becomes VAL_3_PAPER_TRAYS.
                Assert.True(hoManager.ImportXsdfDocumentAndEnsureCurrentSettingsGetValidated(AutoConfig("installed", "3-trays")));
                Assert.Equal(ValueEnum.VAL_DUPLEX_UNIT_INSTALLED, CurrentOption(hoManager, hoDuplexUnit));
                Assert.Equal(ValueEnum.VAL_3_PAPER_TRAYS, CurrentOption(hoManager, hoTrays));

                // False because "9-trays" matches no supported tray value. The duplex unit still
                // changes to not installed while the trays keep 3, so one refused value does not
                // undo the others.
                Assert.False(hoManager.ImportXsdfDocumentAndEnsureCurrentSettingsGetValidated(AutoConfig("not-installed", "9-trays")));
                Assert.Equal(ValueEnum.VAL_DUPLEX_UNIT_NOT_INSTALLED, CurrentOption(hoManager, hoDuplexUnit));
                Assert.Equal(ValueEnum.VAL_3_PAPER_TRAYS, CurrentOption(hoManager, hoTrays));

                // Malformed XML returns false rather than throwing.
                Assert.False(hoManager.ImportXsdfDocument("<PrinterQuery"));
            }
        }

        [Fact]
        public void XpifJobTicket_ExportedAndImportedBack()
        {
            // A unique name in the temp folder; the finally block removes the file.
            string sFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "CoreInteropTests_" + Guid.NewGuid().ToString("N") + ".xpf");
            FeatureIdentifierClr hoBooklet = new FeatureIdentifierClr(FeatureEnum.FEAT_BOOKLET);
            FeatureIdentifierClr hoCopies = new FeatureIdentifierClr(FeatureEnum.FEAT_COPIES);
            try
            {
                using (DataModelInstanceClr hoInstance = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.BUILT_IN_DATASOURCE_SET_TYPICAL, DataModelModeEnumClr.DM_MODE_DOCUMENT, System.IO.Path.GetTempPath()))
                {
                    DataModelManagerClr hoManager = hoInstance.InstantiateDataModel();
                    hoManager.AddOptionFeatureAsSupported(hoBooklet, new List<ValueEnum> { ValueEnum.BOOKLET_4UP, ValueEnum.BOOKLET_8UP }, false);
                    hoManager.AddFeatureAsSupported(hoCopies, false);
                    SetOption(hoManager, hoBooklet, ValueEnum.BOOKLET_8UP);
                    using (IntegerFeatureRefClr hoRef = (IntegerFeatureRefClr)hoManager.GetManagedFeatureRef(hoCopies))
                    {
                        hoRef.SetCurrentIntegerValue(3);
                    }
                    // The export holds 8-up and 3 copies. The values are then changed, so the
                    // import has to restore them from the file.
                    hoManager.ExportXpif(sFile);

                    SetOption(hoManager, hoBooklet, ValueEnum.BOOKLET_4UP);
                    using (IntegerFeatureRefClr hoRef = (IntegerFeatureRefClr)hoManager.GetManagedFeatureRef(hoCopies))
                    {
                        hoRef.SetCurrentIntegerValue(1);
                    }
                    hoManager.ImportXpif(sFile);

                    Assert.Equal(ValueEnum.BOOKLET_8UP, CurrentOption(hoManager, hoBooklet));
                    using (IntegerFeatureRefClr hoRef = (IntegerFeatureRefClr)hoManager.GetManagedFeatureRef(hoCopies))
                    {
                        Assert.Equal(3, hoRef.GetCurrentIntegerValue(0));
                    }
                    // The file stores copies as an integer-syntax element.
                    Assert.Contains("<copies syntax=\"integer\">3</copies>", System.IO.File.ReadAllText(sFile));
                }
            }
            finally
            {
                // File.Delete does not throw when the file was never written.
                System.IO.File.Delete(sFile);
            }
        }

        /// <summary>
        /// Returns NIL_VALUE when the option has no current value.
        /// </summary>
        private static ValueEnum CurrentOption(DataModelManagerClr hoManager, FeatureIdentifierClr hoFeature)
        {
            using (OptionFeatureRefClr hoRef = (OptionFeatureRefClr)hoManager.GetManagedFeatureRef(hoFeature))
            {
                return hoRef.GetCurrentOptionValue(ValueEnum.NIL_VALUE);
            }
        }

        /// <summary>
        /// One display string per summary item; the list is disposed once the strings are built.
        /// </summary>
        private static List<string> SummaryLines(DataModelManagerClr hoManager)
        {
            using (SpecialPagesSummaryItemListClr hoList = hoManager.CreateSpecialPagesSummaryItemList())
            {
                return hoList.GetSpecialPagesSummaryItems().ConvertAll(i => i.GetDumpDisplayString(true));
            }
        }

        [Fact]
        public void SpecialPages_CoverAndInsertsAddedAndTheirPagesRead()
        {
            using (DataModelInstanceClr hoInstance = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.BUILT_IN_DATASOURCE_SET_TYPICAL, DataModelModeEnumClr.DM_MODE_DOCUMENT, System.IO.Path.GetTempPath()))
            {
                DataModelManagerClr hoManager = hoInstance.InstantiateDataModel();
                // The manager implements the special-pages interface, and the calls below go
                // through it.
                ISpecialPagesServicesClr hoServices = hoManager;
                FeatureIdentifierClr hoCovers = new FeatureIdentifierClr(FeatureEnum.COVERS_OPTION);
                hoManager.AddOptionFeatureAsSupported(hoCovers, new List<ValueEnum> { ValueEnum.E_COVERS_NONE, ValueEnum.E_COVERS_FRONT_ONLY, ValueEnum.E_COVERS_BACK_ONLY, ValueEnum.E_COVERS_FRONT_AND_BACK_SAME }, false);
                int iChanges = 0;
                // Counts change notifications; the registration stays in place for the rest of the
                // test.
                hoServices.RegisterForAnySpecialPagesFeatureChanges(() => iChanges++, ObserverPriorityEnum.P_LOW);

                SetOption(hoManager, hoCovers, ValueEnum.E_COVERS_FRONT_ONLY);
                Assert.Equal(new List<string> { "Front cover  x1" }, SummaryLines(hoManager));
                // Choosing a front cover adds one summary line and raises exactly one
                // notification.
                Assert.Equal(1, iChanges);

                // The insert dialog: a new collection, its pages from the user's text, OK.
                List<uint> pages = null;
                Assert.Equal(ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_OK, hoServices.GetListOfPagesForInserts("5-6, 2", ISpecialPagesServicesClr.OpenEndedRangePolicyEnum.UNTIL_END_OF_COLLATION_ALLOWED, ref pages));
                // "5-6, 2" expands the range and sorts the pages into 2, 5, 6.
                Assert.Equal(new List<uint> { 2, 5, 6 }, pages);
                FeatureIdentifierClr hoInsert = hoServices.InitializeAnInsertCollectionForAddOrEdit(new SelectedSpecialPageItemsClr());
                // The first insert collection gets list index 0.
                Assert.Equal(0u, hoInsert.GetIndexIfLeafIsAListOfValues());
                // An initialised collection without pages adds nothing to the summary.
                Assert.Equal(new List<string> { "Front cover  x1" }, SummaryLines(hoManager));
                hoServices.AddInserts(pages, hoInsert);
                // Each page becomes its own insert line, and the inserts follow the cover.
                Assert.Equal(new List<string> { "Front cover  x1", "Insert 2 x1", "Insert 5 x1", "Insert 6 x1" }, SummaryLines(hoManager));

                List<PageRangeClr> ranges = null;
                // BEGINNING_OF_NEXT_COLLATION_ALLOWED lets the open-ended range "8-" through.
                Assert.Equal(ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_OK, hoServices.GetListOfPageRangesForExceptions("3-4, 8-", ISpecialPagesServicesClr.OpenEndedRangePolicyEnum.BEGINNING_OF_NEXT_COLLATION_ALLOWED, ref ranges));
                hoServices.AddExceptions(ranges, hoServices.InitializeAnExceptionCollectionForAddOrEdit(new SelectedSpecialPageItemsClr()));
                // The exceptions are listed between the cover and the inserts, as "3-4 x2" and "8-
                // x0".
                Assert.Equal(new List<string> { "Front cover  x1", "Exception 3-4 x2", "Exception 8- x0", "Insert 2 x1", "Insert 5 x1", "Insert 6 x1" }, SummaryLines(hoManager));

                // A cancelled add leaves nothing behind; bad page lists are refused.
                hoServices.RemoveInsertCollectionforAddOrEditDueToCancelOrError(hoServices.InitializeAnInsertCollectionForAddOrEdit(new SelectedSpecialPageItemsClr()));
                // Still six lines, as after the exceptions were added.
                Assert.Equal(6, SummaryLines(hoManager).Count);
                Assert.Equal(ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_SYNTAX_ERROR, hoServices.GetListOfPagesForInserts("2,x", ISpecialPagesServicesClr.OpenEndedRangePolicyEnum.UNTIL_END_OF_COLLATION_ALLOWED, ref pages));
                // The ranges 3-5 and 5-7 share page 5, so the list is refused as overlapping.
                Assert.Equal(ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_OVERLAP, hoServices.GetListOfPageRangesForExceptions("3-5, 5-7", ISpecialPagesServicesClr.OpenEndedRangePolicyEnum.BEGINNING_OF_NEXT_COLLATION_ALLOWED, ref ranges));

                // Deleting the insert at page 5, selected from the summary.
                using (SpecialPagesSummaryItemListClr hoList = hoManager.CreateSpecialPagesSummaryItemList())
                {
                    SelectedSpecialPageItemsClr hoSelected = new SelectedSpecialPageItemsClr();
                    // Picks the insert item that starts at page 5 from a fresh summary list.
                    hoSelected.AddSelectedItem(hoList.GetSpecialPagesSummaryItems().Find(i => i.IsInsertItem() && i.GetStartingPage() == 5));
                    // DeleteItems takes the selection by reference; the selection is disposed
                    // afterwards in the test.
                    hoServices.DeleteItems(ref hoSelected);
                    hoSelected.Dispose();
                }
                Assert.Equal(new List<string> { "Front cover  x1", "Exception 3-4 x2", "Exception 8- x0", "Insert 2 x1", "Insert 6 x1" }, SummaryLines(hoManager));
                using (BooleanFeatureRefClr hoActive = (BooleanFeatureRefClr)hoManager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.INSERT_LIST_FEATURE_ACTIVE)))
                {
                    // The ref was obtained before the feature was declared supported;
                    // E_UNSUPPORTED_OK lets the read go on without an unsupported-feature assert.
                    hoManager.AddFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.INSERT_LIST_FEATURE_ACTIVE), false);
                    Assert.True(hoActive.GetCurrentBooleanValue(false, FeatureRefClr.UnsupportedFeatureAssertEnumClr.E_UNSUPPORTED_OK));
                }
            }
        }

        /// <summary>
        /// Each call builds a new model whose annotation store lives in oUser, with a new second
        /// bag each time. It declares the annotation list and item 0's text supported so they can
        /// be written and read.
        /// </summary>
        private static DataModelManagerClr AnnotationModel(MemoryPropertyBag oUser, List<IDisposable> owned)
        {
            DataModelInstanceClr hoInstance = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.BUILT_IN_DATASOURCE_SET_TYPICAL, DataModelModeEnumClr.DM_MODE_DOCUMENT, System.IO.Path.GetTempPath());
            AnnotationDataSourceClr hoAnnotations = new AnnotationDataSourceClr(oUser, new MemoryPropertyBag());
            owned.Add(hoInstance);
            owned.Add(hoAnnotations);
            hoInstance.AddDataSourceClr(hoAnnotations);
            DataModelManagerClr hoManager = hoInstance.InstantiateDataModel();
            hoManager.AddFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.anno_elements, FeatureEnum.ANNO_FT_ANNOTATIONLIST), false);
            hoManager.AddFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.anno_elements, FeatureEnum.ANNO_FT_ANNOTATIONLIST, 0u, FeatureEnum.ANNO_FT_TEXT), false);
            return hoManager;
        }

        /// <summary>
        /// Lists the store's entries as display strings; built-in entries appear under their IDS_
        /// names.
        /// </summary>
        private static List<string> StoreNames(DataModelManagerClr hoManager)
        {
            using (OptionFeatureRefClr hoStore = (OptionFeatureRefClr)hoManager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.anno_elements, FeatureEnum.ANNO_FT_ANNOTATIONSTORE)))
            {
                // Items keep the store's order, which the assertions below rely on.
                return hoStore.GetSupportedOptionValues().ConvertAll(ValueIdClr.GetDisplayStringFromValueEnum);
            }
        }

        private static string FirstElementText(DataModelManagerClr hoManager)
        {
            using (StringFeatureRefClr hoText = (StringFeatureRefClr)hoManager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.anno_elements, FeatureEnum.ANNO_FT_ANNOTATIONLIST, 0u, FeatureEnum.ANNO_FT_TEXT)))
            {
                return hoText.GetCurrentStringValue("");
            }
        }

        [Fact]
        public void Annotations_AreStoredListedRenamedLoadedAndDeleted()
        {
            MemoryPropertyBag oUser = new MemoryPropertyBag();
            List<IDisposable> owned = new List<IDisposable>();
            try
            {
                DataModelManagerClr hoManager = AnnotationModel(oUser, owned);
                IAnnotationServicesClr hoServices = hoManager;
                // A new store is the default one, holding the three built-in entries.
                Assert.True(hoServices.IsDefaultAnnotationStore());
                Assert.Equal(new List<string> { "IDS_CONFIDENTIAL", "IDS_COPY", "IDS_DRAFT" }, StoreNames(hoManager));
                Assert.True(hoServices.RenameAnnotationInStore("IDS_DRAFT", "Draft"));
                // Replacing the definition's strings makes the renamed entry's text read "Draft",
                // as the later load shows. After the rename the store is no longer the default.
                Assert.True(hoServices.ReplaceStringValuesInAnnotationDefinitions(new List<Tuple<string, string>> { Tuple.Create("IDS_DRAFT", "Draft") }));
                Assert.False(hoServices.IsDefaultAnnotationStore());

                using (StringFeatureRefClr hoText = (StringFeatureRefClr)hoManager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.anno_elements, FeatureEnum.ANNO_FT_ANNOTATIONLIST, 0u, FeatureEnum.ANNO_FT_TEXT)))
                {
                    hoText.SetCurrentStringValue("Internal use only");
                }
                // Saves item 0's current text under the new name "Internal".
                Assert.True(hoServices.SaveAnnotationInStore("Internal"));

                DataModelManagerClr hoLater = AnnotationModel(oUser, owned);
                // The second model reads oUser. The renamed entry keeps its place, and the new one
                // comes last.
                Assert.Equal(new List<string> { "IDS_CONFIDENTIAL", "IDS_COPY", "Draft", "Internal" }, StoreNames(hoLater));
                Assert.True(hoLater.LoadAnnotationFromStore("Draft"));
                // Loading an entry replaces item 0's text with the text the entry holds.
                Assert.Equal("Draft", FirstElementText(hoLater));
                Assert.True(hoLater.LoadAnnotationFromStore("Internal"));
                Assert.Equal("Internal use only", FirstElementText(hoLater));
                Assert.True(hoLater.DeleteAnnotationInStore("IDS_COPY"));
                Assert.False(hoLater.IsAnnotationInStore("IDS_COPY"));
                // A deleted entry is gone from the store, so loading it fails.
                Assert.False(hoLater.LoadAnnotationFromStore("IDS_COPY"));
                Assert.Equal(new List<string> { "IDS_CONFIDENTIAL", "Draft", "Internal" }, StoreNames(hoLater));
            }
            finally
            {
                // Runs even when an assertion fails, disposing the instances and sources from both
                // AnnotationModel calls.
                owned.ForEach(o => o.Dispose());
            }
        }
    }
}
