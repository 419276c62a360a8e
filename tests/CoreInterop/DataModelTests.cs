/*
 * Exercises the data model interop layer directly. Each test gets a fresh DataModelInstanceClr
 * with an environment data source; the model is instantiated and made ready, then declares a
 * two-value orientation option and a copies feature as supported. Values are written and read
 * through feature refs that are taken from the manager and disposed at once, and observers,
 * observed features, transactions and default settings are checked against those writes. The
 * private constructor with true also adds an overridden-defaults source over a print-ticket
 * source; the defaults test builds that second model itself and disposes it. Dispose releases the
 * instance before the data sources it was given.
 */
using System;
using System.Collections.Generic;
using CoreInterop;
using Xunit;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.FeatureServicesEnumsClr;
using static ObbeNo.ObserverEnumsClr;

namespace Tests.CoreInterop
{
    /// <summary>
    /// The data model as the programs join it (DataModelManagerDesktopBase): data sources added to
    /// a DataModelInstanceClr, the model instantiated, features declared through the manager and
    /// read and written through feature refs, observers and observed features.
    /// </summary>
    public class DataModelTests : IDisposable
    {
        /// <summary>
        /// Shared by every test. The constructor declares orientation with only portrait and
        /// landscape as supported, and copies as a plain feature.
        /// </summary>
        private static readonly FeatureIdentifierClr Orientation = new FeatureIdentifierClr(FeatureEnum.FEAT_MS_ORIENTATION);
        private static readonly FeatureIdentifierClr Copies = new FeatureIdentifierClr(FeatureEnum.FEAT_COPIES);

        private readonly DataModelInstanceClr m_Instance;
        private readonly DataModelManagerClr m_Manager;
        /// <summary>
        /// Every data source handed to the instance, kept here so Dispose can release them after
        /// the instance.
        /// </summary>
        private readonly List<IDisposable> m_Sources = new List<IDisposable>();

        /// <summary>
        /// xUnit creates a new class instance for each test through this constructor, so no test
        /// sees another's values or observers.
        /// </summary>
        public DataModelTests() : this(false)
        {
        }

        private DataModelTests(bool fWithOverriddenDefaults)
        {
            m_Instance = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.BUILT_IN_DATASOURCE_SET_TYPICAL, DataModelModeEnumClr.DM_MODE_DOCUMENT, System.IO.Path.GetTempPath());
            EnvironmentDataSourceClr hoEnvironment = new EnvironmentDataSourceClr();
            m_Sources.Add(hoEnvironment);
            m_Instance.AddDataSourceClr(hoEnvironment);
            // Only the overridden-defaults wrapper is added to the instance. It sits over a
            // print-ticket source built from an empty ticket and empty capabilities, in the
            // admin-defaults context for a queue. Both objects go to m_Sources so both are
            // disposed.
            if (fWithOverriddenDefaults)
            {
                PrintTicketDataSourceClr hoPrintTicket = new PrintTicketDataSourceClr("<PrintTicket/>", "<PrintCapabilities/>");
                OverriddenDefaultsDataSourceClr hoOverriddenDefaults = new OverriddenDefaultsDataSourceClr(hoPrintTicket, ExplorerContextClr.ADMIN_DEFAULTS_CONTEXT, "Queue");
                m_Sources.Add(hoOverriddenDefaults);
                m_Sources.Add(hoPrintTicket);
                m_Instance.AddDataSourceClr(hoOverriddenDefaults);
            }
            // All sources are added before InstantiateDataModel, and features are declared only
            // after ReadyToUseDataModel.
            m_Manager = m_Instance.InstantiateDataModel();
            m_Instance.ReadyToUseDataModel();
            m_Manager.AddOptionFeatureAsSupported(Orientation, new List<ValueEnum> { ValueEnum.VAL_MS_ORIENTATION_PORTRAIT, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE }, false);
            m_Manager.AddFeatureAsSupported(Copies, false);
        }

        public void Dispose()
        {
            m_Instance.Dispose();
            // Sources are disposed in the order they were added, after the instance that used
            // them.
            m_Sources.ForEach(s => s.Dispose());
        }

        private void SetOrientation(ValueEnum eValue)
        {
            // The ref is disposed right after the single write, so no test holds a ref across a
            // later change.
            using (OptionFeatureRefClr hoRef = (OptionFeatureRefClr)m_Manager.GetManagedFeatureRef(Orientation))
            {
                hoRef.SetCurrentOptionValue(eValue);
            }
        }

        private ValueEnum GetOrientation()
        {
            using (OptionFeatureRefClr hoRef = (OptionFeatureRefClr)m_Manager.GetManagedFeatureRef(Orientation))
            {
                // NIL_VALUE is the value returned when orientation has no current value.
                return hoRef.GetCurrentOptionValue(ValueEnum.NIL_VALUE);
            }
        }

        [Fact]
        public void OptionValue_SetThroughARefIsReadBackByRefsAndObservedFeatures()
        {
            // One write through a ref must be seen by a new ref, by IsSpecified and by an observed
            // feature. The observed feature's supported list keeps the declared order, portrait
            // then landscape.
            SetOrientation(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);

            Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE, GetOrientation());
            Assert.True(m_Manager.IsSpecified(Orientation));
            using (OptionObservedFeatureClr hoObserved = (OptionObservedFeatureClr)m_Manager.GetObservedFeatureClr(Orientation))
            {
                Assert.True(hoObserved.IsSupported);
                Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE, hoObserved.CurrentValue);
                Assert.Equal(new List<ValueEnum> { ValueEnum.VAL_MS_ORIENTATION_PORTRAIT, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE }, hoObserved.SupportedValuesCapabilities);
            }
        }

        [Fact]
        public void UnsupportedValues_AreRefused()
        {
            // Rotated landscape was never declared, so that write is refused and portrait stays.
            SetOrientation(ValueEnum.VAL_MS_ORIENTATION_PORTRAIT);
            SetOrientation(ValueEnum.VAL_MS_ORIENTATION_ROTATED_LANDSCAPE);
            Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_PORTRAIT, GetOrientation());

            using (IntegerFeatureRefClr hoCopies = (IntegerFeatureRefClr)m_Manager.GetManagedFeatureRef(Copies))
            {
                // With the range set to 1 to 999, the value 1000 is refused and the earlier 5 is
                // still read back.
                hoCopies.SetSupportedValueRangeForInteger(Tuple.Create(1, 999));
                hoCopies.SetCurrentIntegerValue(5);
                hoCopies.SetCurrentIntegerValue(1000);
                Assert.Equal(5, hoCopies.GetCurrentIntegerValue(0));
            }
        }

        [Fact]
        public void Observers_FireOncePerChange_InPriorityOrder()
        {
            List<string> calls = new List<string>();
            // The sync-priority observer must run before the default-priority one, even though it
            // was registered second.
            using (m_Manager.RegisterObserver((n, p) => calls.Add("default:" + n.Count), SettingsEnum.SETTINGS_CURRENT, Orientation, ObserverPriorityEnum.OBSERVER_PRIORITY_FEATURE_DEFAULT))
            using (m_Manager.RegisterObserver((n, p) => calls.Add("sync:" + n.Count), SettingsEnum.SETTINGS_CURRENT, Orientation, ObserverPriorityEnum.OBSERVER_PRIORITY_FEATURE_SYNC))
            {
                SetOrientation(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);
                // Setting landscape again is no change and fires nothing, and the portrait write
                // comes after both observers are disposed. That leaves exactly two calls, each
                // with n.Count of 1.
                SetOrientation(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);
            }
            SetOrientation(ValueEnum.VAL_MS_ORIENTATION_PORTRAIT);

            Assert.Equal(new[] { "sync:1", "default:1" }, calls);
        }

        [Fact]
        public void Observers_BelowTheSystemPriorities_AreOnlyTakenAtHighPriority()
        {
            FeatureChangeObserverClr.FeatureObserverClrDelegate observer = (n, p) => { };
            // RegisterObserver returns null for the immediate-notification priority, while
            // RegisterObserverAtHighPriority accepts the same delegate and priority.
            Assert.Null(m_Manager.RegisterObserver(observer, SettingsEnum.SETTINGS_CURRENT, Orientation, ObserverPriorityEnum.OBSERVER_PRIORITY_IMMEDIATE_NOTIFICATION));
            using (FeatureChangeObserverClr hoObserver = m_Manager.RegisterObserverAtHighPriority(observer, SettingsEnum.SETTINGS_CURRENT, Orientation, ObserverPriorityEnum.OBSERVER_PRIORITY_IMMEDIATE_NOTIFICATION))
            {
                Assert.NotNull(hoObserver);
            }
        }

        [Fact]
        public void Transactions_ChangesAreUnseenUntilAppliedAndGoneWhenAborted()
        {
            SetOrientation(ValueEnum.VAL_MS_ORIENTATION_PORTRAIT);
            int iNotifications = 0;
            using (m_Manager.RegisterObserver((n, p) => iNotifications++, SettingsEnum.SETTINGS_CURRENT, Orientation))
            {
                using (TransactionRefClr hoTransaction = m_Manager.GetOpenTransactionRefClr())
                {
                    // Inside the open transaction the write raises no notification yet.
                    SetOrientation(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);
                    Assert.Equal(0, iNotifications);
                    // Closing with true applies the write and delivers the one pending
                    // notification, so landscape is read back afterwards.
                    hoTransaction.Close(true);
                }
                Assert.Equal(1, iNotifications);
                Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE, GetOrientation());

                using (TransactionRefClr hoTransaction = m_Manager.GetOpenTransactionRefClr())
                {
                    SetOrientation(ValueEnum.VAL_MS_ORIENTATION_PORTRAIT);
                    // Closing with false discards the portrait write.
                    hoTransaction.Close(false);
                }
                Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE, GetOrientation());

                // A group transaction disposed without Close also leaves the earlier landscape in
                // place.
                using (m_Manager.GetOpenGroupTransactionRefClr())
                {
                    SetOrientation(ValueEnum.VAL_MS_ORIENTATION_PORTRAIT);
                }
                Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE, GetOrientation());
            }
        }

        [Fact]
        public void ObservedFeature_RaisesCurrentValueChangedOnceAfterAnotherRefChangedTheValue()
        {
            using (OptionObservedFeatureClr hoObserved = (OptionObservedFeatureClr)m_Manager.GetObservedFeatureClr(Orientation))
            {
                // Syncing the cache with the data model lets a write through an unrelated ref
                // update CurrentValue and raise the handler.
                hoObserved.SetObjectToKeepCurrentValueSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.E_SYNC_CACHE_WITH_DATAMODEL);
                Assert.True(hoObserved.IsSupported);
                // Orientation is supported but not yet specified, so the cached value starts at
                // NIL_VALUE.
                Assert.Equal(ValueEnum.NIL_VALUE, hoObserved.CurrentValue);
                List<object> senders = new List<object>();
                // The handler records its sender. The assert expects the single call to arrive
                // with the proxy string as sender.
                hoObserved.AddCurrentValuesChangedHandlerProxy((s, e) => senders.Add(s), "proxy");

                SetOrientation(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);

                Assert.Equal(new object[] { "proxy" }, senders);
                Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE, hoObserved.CurrentValue);
            }
        }

        [Fact]
        public void Defaults_GoToTheOverriddenDefaultsWhileTheyAreActive()
        {
            // A second model with overridden defaults, disposed by this using; xUnit still
            // disposes the first one.
            using (DataModelTests oModel = new DataModelTests(true))
            {
                DataModelManagerClr hoManager = oModel.m_Manager;
                using (OptionFeatureRefClr hoDefaults = (OptionFeatureRefClr)hoManager.GetFeatureRefClrFromDefaultSettings(Orientation))
                {
                    // While the overridden defaults are active, this default write goes to them.
                    hoDefaults.SetCurrentOptionValue(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);
                }
                // The call returns true because overridden defaults are active, and the portrait
                // default write that follows lands in the factory defaults.
                Assert.True(hoManager.TemporarilyMakeFactoryDefaultsActiveIfOverriddenDefaultsActive());
                using (OptionFeatureRefClr hoDefaults = (OptionFeatureRefClr)hoManager.GetFeatureRefClrFromDefaultSettings(Orientation))
                {
                    hoDefaults.SetCurrentOptionValue(ValueEnum.VAL_MS_ORIENTATION_PORTRAIT);
                }
                hoManager.RestoreOverriddenDefaultsAsActiveDefaults();

                using (OptionFeatureRefClr hoRef = (OptionFeatureRefClr)hoManager.GetManagedFeatureRef(Orientation))
                {
                    bool fIsSpecified = false;
                    // After restoring, the default is the overridden landscape and the factory
                    // default is portrait. SetToDefaultValue then copies landscape into the
                    // current value.
                    Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE, hoRef.GetDefaultOptionValue(ref fIsSpecified));
                    Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_PORTRAIT, hoRef.GetFactoryDefaultOptionValue(ref fIsSpecified));
                    Assert.False(hoRef.AreFactoryDefaultsActive());
                    hoRef.SetToDefaultValue();
                    Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE, hoRef.GetCurrentOptionValue(ValueEnum.NIL_VALUE));
                }
            }
        }

        [Fact]
        public void ListOfValues_CountsItemsAndDeletingOneMovesTheLaterOnesDown()
        {
            FeatureIdentifierClr hoList = new FeatureIdentifierClr(FeatureEnum.PRINTER_JOB_LIST);
            // The name is declared under the list without an index. Names are then written at
            // indexes 0, 1 and 2 through per-index identifiers.
            m_Manager.AddFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.PRINTER_JOB_LIST, FeatureEnum.PRINTER_JOB_NAME), false);
            for (uint i = 0; i < 3; i++)
            {
                using (StringFeatureRefClr hoName = (StringFeatureRefClr)m_Manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PRINTER_JOB_LIST, i, FeatureEnum.PRINTER_JOB_NAME)))
                {
                    hoName.SetCurrentStringValue("job" + i);
                }
            }
            using (ListOfValuesRefClr hoJobs = (ListOfValuesRefClr)m_Manager.GetManagedFeatureRef(hoList))
            {
                Assert.Equal(3u, hoJobs.GetNumberOfListOfValuesItems());
                // Deleting item 0 leaves 2 items, and the old index 1 value job1 is now read at
                // index 0.
                hoJobs.DeleteListOfValuesItem(0);
                Assert.Equal(2u, hoJobs.GetNumberOfListOfValuesItems());
            }
            using (StringFeatureRefClr hoName = (StringFeatureRefClr)m_Manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PRINTER_JOB_LIST, 0u, FeatureEnum.PRINTER_JOB_NAME)))
            {
                Assert.Equal("job1", hoName.GetCurrentStringValue(""));
            }
        }

        [Fact]
        public void FeatureIdentifiers_ParseFromTheUiDataAndMatchAsDictionaryKeys()
        {
            // A path parsed from text must equal an identifier built from the same parts, both by
            // Equals and by hash, since the dictionary lookup succeeds. An unknown feature name
            // gives null instead of throwing.
            FeatureIdentifierClr hoParsed = FeatureIdentifierClr.ConstructFromXmlFeatureElement("PRINTER_JOB_LIST[2]/PRINTER_JOB_NAME");
            FeatureIdentifierClr hoBuilt = new FeatureIdentifierClr(FeatureEnum.PRINTER_JOB_LIST, 2u, FeatureEnum.PRINTER_JOB_NAME);

            Dictionary<FeatureIdentifierClr, int> managers = new Dictionary<FeatureIdentifierClr, int> { { hoBuilt, 1 } };
            Assert.True(managers.ContainsKey(hoParsed));
            Assert.Equal(2u, hoParsed.GetIndexIfLeafIsAListOfValues());
            Assert.Equal(FeatureEnum.PRINTER_JOB_NAME, hoParsed.GetLeafFeatureEnumClr());
            Assert.Null(FeatureIdentifierClr.ConstructFromXmlFeatureElement("NO_SUCH_FEATURE/PRINTER_JOB_NAME"));
        }

        [Fact]
        public void MediaSizeValues_GiveTheirDimensions()
        {
            // The same pair of objects is refilled by each lookup.
            using (DimensionClr hoWidth = new DimensionClr())
            using (DimensionClr hoHeight = new DimensionClr())
            {
                Assert.True(m_Manager.GetDimensionsCorrespondingToMediaSizeOptionValue(new ValueIdClr(ValueEnum.VAL_MEDIA_SIZE_OPTIONS_ENV_10_4_125X9_5), hoWidth, hoHeight));
                Assert.Equal(4.125, hoWidth.GetDoubleValue(DimensionClr.UnitsEnumClr.Inches), 6);
                // 241.3 mm is 9.5 inches times 25.4, the height checked against the envelope's
                // 4.125 inch width.
                Assert.Equal(241.3, hoHeight.GetDoubleValue(DimensionClr.UnitsEnumClr.Millimeters, 1), 6);
                Assert.True(m_Manager.GetDimensionsCorrespondingToMediaSizeOptionValue(new ValueIdClr(ValueEnum.VAL_MEDIA_ISO_A4), hoWidth, hoHeight));
                Assert.Equal(210.0, hoWidth.GetDoubleValue(DimensionClr.UnitsEnumClr.Millimeters), 6);
                // A value that is not a media size returns false.
                Assert.False(m_Manager.GetDimensionsCorrespondingToMediaSizeOptionValue(new ValueIdClr(ValueEnum.VAL_MS_ORIENTATION_PORTRAIT), hoWidth, hoHeight));
            }
        }

        [Fact]
        public void ObservedFeatures_TakeANullListOrBytes()
        {
            FeatureIdentifierClr hoSets = new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_SAVED_SETTING_PARTICIPATING_FEATURE_SETS);
            FeatureIdentifierClr hoPasscode = new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_PASSWORD);
            m_Manager.AddFeatureAsSupported(hoSets, false);
            m_Manager.AddFeatureAsSupported(hoPasscode, false);
            using (ListOfStringsObservedFeatureClr hoList = (ListOfStringsObservedFeatureClr)m_Manager.GetObservedFeatureClr(hoSets))
            using (BytesObservedFeatureClr hoBytes = (BytesObservedFeatureClr)m_Manager.GetObservedFeatureClr(hoPasscode))
            {
                hoList.CurrentValue = new List<string> { "A" };
                // Setting null reads back as an empty list, not null, and the feature becomes
                // unspecified; bytes behave the same way below.
                hoList.CurrentValue = null;
                Assert.Empty(hoList.CurrentValue);
                Assert.False(hoList.IsSpecified);
                hoBytes.CurrentValue = new byte[] { 1 };
                hoBytes.CurrentValue = null;
                Assert.Empty(hoBytes.CurrentValue);
            }
        }

        [Fact]
        public void Dimensions_EqualInOtherUnits_AreFoundInAHashSet()
        {
            using (DimensionClr hoDiu = new DimensionClr(3.39, DimensionClr.UnitsEnumClr.DeviceIndependentUnits))
            using (DimensionClr hoInches = new DimensionClr(hoDiu))
            {
                // The copy switched to inches must still equal the original in device independent
                // units, and the HashSet finds it, so the hash cannot depend on the unit held.
                hoInches.SetUnits(DimensionClr.UnitsEnumClr.Inches);
                Assert.True(hoDiu.Equals(hoInches));
                Assert.Contains(hoInches, new HashSet<DimensionClr> { hoDiu });
            }
        }
    }
}
