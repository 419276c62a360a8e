/*
 * Builds the managed wrappers around native data source blocks that feed print settings, printer
 * state and queue data into a data model. Each constructor first wraps the given printer property
 * bag, print ticket or queue bag in an interop access object. Where the source needs them, it then
 * builds native driver and user property bag blocks on that object's access pointer. Last, it
 * creates the native data source paired with a managed engine source object. The order matters:
 * each native block takes a pointer that an earlier step produced. Teardown methods destroy or
 * prepare a data source before freeing its memory, and null each field so that a repeated call
 * does nothing.
 */
using System;
using System.Runtime.InteropServices;
using CoreInterop.Engine;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using VoyagerDesktopUtilities.PrintTicketUtilities;
using static ObbeNo.DataModelIdsClr;

namespace CoreInterop
{
    /// <summary>
    /// The constructors of the data source wrappers and of the interop objects they are built on.
    /// Each wrapper makes its native data source block, which holds the engine data source that
    /// integrates its data into the model.
    /// </summary>
    public partial class ApplicationContextDataSourceClr
    {
        /// <summary>
        /// A data model for an application that is neither the print dialog nor printing
        /// preferences: administrator defaults context.
        /// </summary>
        public unsafe ApplicationContextDataSourceClr()
        {
            m_eContext = ExplorerContextClr.ADMIN_DEFAULTS_CONTEXT;
            m_poApplicationContextDataSource = DataSource.Create<ApplicationContextDataSource>(new EngineDataSource());
        }

        /// <summary>
        /// Opened from sSourceApplication: printing preferences when that is rundll32 (the
        /// printers folder), which edits the user's defaults; otherwise an application's print
        /// dialog, which edits that application's defaults.
        /// </summary>
        public unsafe ApplicationContextDataSourceClr(string sSourceApplication, IntPtr hWindowParent, [MarshalAs(UnmanagedType.U1)] bool fWindowsModal)
        {
            // A null application name becomes empty so that IndexOf cannot throw. Empty never
            // contains "rundll32", so a null name gives APP_DEFAULTS_CONTEXT. For example,
            // "C:\Windows\System32\RUNDLL32.EXE" matches because the comparison ignores case,
            // which gives USER_DEFAULTS_CONTEXT.
            m_sCreatorNamePdl = sSourceApplication ?? "";
            m_fIsPrinterPreferencesInvocation = m_sCreatorNamePdl.IndexOf("rundll32", StringComparison.OrdinalIgnoreCase) >= 0;
            m_fWindowsModal = fWindowsModal;
            m_eContext = m_fIsPrinterPreferencesInvocation ? ExplorerContextClr.USER_DEFAULTS_CONTEXT : ExplorerContextClr.APP_DEFAULTS_CONTEXT;
            m_poApplicationContextDataSource = DataSource.Create<ApplicationContextDataSource>(new EngineDataSource());
        }
    }

    public partial class DriverPropertyBagDataSourceClr
    {
        public unsafe DriverPropertyBagDataSourceClr(DriverPropertyBagDataSetEnumClr eDataSet, IPrinterPropertyBag hDriverPropertyBag, QueuePropertyBag hQueuePropertyBag, ValueEnum eTopLevelOptionGroup)
        {
            // The access object has to exist before the native driver bag, because Construct takes
            // its IPrinterPropertyBagAccess pointer.
            m_hInteropPrinterPropertyBagAccessClr = new InteropPrinterPropertyBagAccessClr(hDriverPropertyBag);
            m_poDriverPropertyBag = ObrefenDriverPropertyBag.Construct((ObrefenDriverPropertyBag*)NativeModule.New(208ul), m_hInteropPrinterPropertyBagAccessClr.GetIPrinterPropertyBagAccess());
            // The source gets true for every data set except
            // IGNORE_XCAP_AND_CONSTRAINTS_IN_DRIVER_PROPERTY_BAG, which gets false.
            m_poDriverPropertyBagDataSource = DataSource.Create<DriverPropertyBagDataSource>(new DriverPropertyBagSource(hDriverPropertyBag,
                eDataSet != DriverPropertyBagDataSetEnumClr.IGNORE_XCAP_AND_CONSTRAINTS_IN_DRIVER_PROPERTY_BAG));
        }
    }

    public partial class PrintTicketDataSourceClr
    {
        /// <summary>
        /// The print ticket an application or the print dialog hands over.
        /// </summary>
        public unsafe PrintTicketDataSourceClr(IAbstractPrintTicket hPrintTicket)
        {
            // The wrapper keeps an interop access object over the same ticket that the engine
            // source reads, so both work on one ticket object.
            m_hInteropPrintTicketAccessClr = new InteropPrintTicketAccessClr(hPrintTicket);
            m_poPrintTicketDataSource = DataSource.Create<PrintTicketDataSource>(new PrintTicketSource(hPrintTicket));
        }

        /// <summary>
        /// A print ticket and the printer's capabilities as XML.
        /// </summary>
        public unsafe PrintTicketDataSourceClr(string sPrintTicketXml, string sPrintCapabilitiesXml)
        {
            // Null XML arguments become empty strings before the ticket is built. The ticket is
            // built with E_PT_NOT_FOR_USE_WITH_PSA and false, and from then on it is handled
            // exactly like a ticket passed to the other constructor.
            IAbstractPrintTicket hPrintTicket = new XmlOnlyPrintTicket(sPrintTicketXml ?? "", sPrintCapabilitiesXml ?? "", AbstractPrintTicketForUseWithAppAndDriverType.E_PT_NOT_FOR_USE_WITH_PSA, false);
            m_hInteropPrintTicketAccessClr = new InteropPrintTicketAccessClr(hPrintTicket);
            m_poPrintTicketDataSource = DataSource.Create<PrintTicketDataSource>(new PrintTicketSource(hPrintTicket));
        }

        /// <summary>
        /// The ticket as XML with the data model's current settings written into it.
        /// </summary>
        public unsafe string GetXmlForUpdatedPrintTicket()
        {
            // The engine object attached to the native block is fetched and cast with as. If it is
            // not a PrintTicketSource the result is null, and the method returns an empty string
            // instead of throwing.
            PrintTicketSource oSource = NativeHandle.Get<EngineDataSource>(m_poPrintTicketDataSource) as PrintTicketSource;
            return oSource != null ? oSource.GetXmlForUpdatedPrintTicket() : "";
        }
    }

    public partial class OverriddenDefaultsDataSourceClr
    {
        private unsafe void Destruct()
        {
            // The field is copied to a local and checked, so a data source that was never created
            // or was already released is skipped.
            OverriddenDefaultsDataSource* poOverriddenDefaultsDataSource = m_poOverriddenDefaultsDataSource;
            if (poOverriddenDefaultsDataSource != null)
            {
                // The data source is destroyed through its handle before its memory is freed with
                // Delete; reversing the two would destroy a block that has already been freed.
                NativeHandle.DestroyDataSource(poOverriddenDefaultsDataSource);
                NativeModule.Delete(poOverriddenDefaultsDataSource);
            }
            // Nulling the field after release makes a second call to Destruct skip the native
            // block entirely.
            m_poOverriddenDefaultsDataSource = null;
            if (m_hInteropPrintTicketAccessClr != null)
            {
                // The access object is disposed only after the native data source is gone, and the
                // field is then nulled for the same repeat-safety.
                m_hInteropPrintTicketAccessClr.Dispose();
                m_hInteropPrintTicketAccessClr = null;
            }
        }
    }

    public partial class SavedSettingsDataSourceClr
    {
        public unsafe SavedSettingsDataSourceClr(IPrinterPropertyBag hUserPropertyBag, IPrinterPropertyBag hDriverPropertyBag, string sDefaultSavedSettingsStoreXml)
        {
            // The driver bag is built before the user bag because the user bag's Construct
            // receives the driver bag, cast to IDriverCapabilities*.
            m_hInteropDriverPropertyBagAccessClr = new InteropPrinterPropertyBagAccessClr(hDriverPropertyBag);
            m_poDriverPropertyBag = ObrefenDriverPropertyBag.Construct((ObrefenDriverPropertyBag*)NativeModule.New(208ul), m_hInteropDriverPropertyBagAccessClr.GetIPrinterPropertyBagAccess());
            m_hInteropUserPropertyBagAccessClr = new InteropPrinterPropertyBagAccessClr(hUserPropertyBag);
            m_poUserPropertyBag = ObrefenUserPropertyBag.Construct((ObrefenUserPropertyBag*)NativeModule.New(24ul), m_hInteropUserPropertyBagAccessClr.GetIPrinterPropertyBagAccess(), (IDriverCapabilities*)m_poDriverPropertyBag);
            // The saved settings store is handed the Impl that sits behind the user bag's access
            // pointer, together with the default store XML; the driver bag is reached only through
            // the user bag.
            m_poSavedSettingsDataSource = DataSource.Create<SavedSettingsDataSource>(new SavedSettingsStore(
                NativeHandle.Get<InteropPrinterPropertyBagAccess.Impl>(m_hInteropUserPropertyBagAccessClr.GetIPrinterPropertyBagAccess()), sDefaultSavedSettingsStoreXml));
        }
    }

    public partial class ApplicationConstraintDataSourceClr
    {
        public unsafe ApplicationConstraintDataSourceClr(string sApplicationConstraints)
        {
            // The data source is created with a plain EngineDataSource; the constraint string is
            // not passed to it.
            m_poApplicationConstraintDataSource = DataSource.Create<ApplicationConstraintDataSource>(new EngineDataSource());
        }
    }

    public partial class DeviceStatusDataSourceClr
    {
        public unsafe DeviceStatusDataSourceClr(IPrinterPropertyBag hDriverPropertyBag, string sQueueName, [MarshalAs(UnmanagedType.U1)] bool fDeviceSettingsApplication)
        {
            m_hInteropPrinterPropertyBagAccessClr = new InteropPrinterPropertyBagAccessClr(hDriverPropertyBag);
            // A native driver bag is built and held next to the data source, while the status
            // source itself receives only the queue name.
            m_poDriverPropertyBag = ObrefenDriverPropertyBag.Construct((ObrefenDriverPropertyBag*)NativeModule.New(208ul), m_hInteropPrinterPropertyBagAccessClr.GetIPrinterPropertyBagAccess());
            m_poDeviceStatusDataSource = DataSource.Create<DeviceStatusDataSource>(new DeviceStatusSource(sQueueName));
        }

        /// <summary>
        /// Returns the native block through its DataSource base pointer, which is the form the data
        /// model takes.
        /// </summary>
        public virtual unsafe DataSource* GetNativeDataSourceObject()
        {
            return (DataSource*)m_poDeviceStatusDataSource;
        }

        /// <summary>
        /// Whether the queue prints through a local port (a cable or a file).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool DoesQueueUseLocalPort(string sQueueName)
        {
            // The check goes through a static member of DeviceStatusSource, so its answer does not
            // depend on this wrapper's data source or state.
            return DeviceStatusSource.DoesQueueUseLocalPort(sQueueName);
        }
    }

    public partial class EnvironmentDataSourceClr
    {
        public unsafe EnvironmentDataSourceClr()
        {
            m_poEnvironmentDataSource = DataSource.Create<EnvironmentDataSource>(new EngineDataSource());
        }

        private unsafe void CleanupNativeObject()
        {
            // Reading the field into a local and testing it lets this run on a wrapper whose data
            // source was never made or was already freed.
            EnvironmentDataSource* poEnvironmentDataSource = m_poEnvironmentDataSource;
            if (poEnvironmentDataSource != null)
            {
                // PerformPreDestructTasks must run while the block is still valid, so it comes
                // before Delete.
                poEnvironmentDataSource->PerformPreDestructTasks();
                NativeModule.Delete(poEnvironmentDataSource);
            }
            // The field is cleared whether or not there was a block, so any later call is a no-op.
            m_poEnvironmentDataSource = null;
        }
    }

    public partial class JobStatusDataSourceClr
    {
        public unsafe JobStatusDataSourceClr(IPrinterPropertyBag hDriverPropertyBag, string sQueueName, [MarshalAs(UnmanagedType.U1)] bool fJobTrackerApplication, int iJobId)
        {
            m_hInteropPrinterPropertyBagAccessClr = new InteropPrinterPropertyBagAccessClr(hDriverPropertyBag);
            // As in the device status wrapper, the driver bag is built and kept, and the job
            // status source is keyed only by the queue name.
            m_poDriverPropertyBag = ObrefenDriverPropertyBag.Construct((ObrefenDriverPropertyBag*)NativeModule.New(208ul), m_hInteropPrinterPropertyBagAccessClr.GetIPrinterPropertyBagAccess());
            m_poJobStatusDataSource = DataSource.Create<JobStatusDataSource>(new JobStatusSource(sQueueName));
        }

        /// <summary>
        /// Hands the model the job status block through its DataSource base pointer.
        /// </summary>
        public virtual unsafe DataSource* GetNativeDataSourceObject()
        {
            return (DataSource*)m_poJobStatusDataSource;
        }

        /// <summary>
        /// Cancels the job on the printer and takes it off the job list (see JobStatusSource).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DeleteJob(string sJobId)
        {
            // If the attached engine object is not a JobStatusSource, the short-circuit returns
            // false without calling DeleteJob. Otherwise the result is whatever DeleteJob returns
            // for the given id.
            JobStatusSource oSource = NativeHandle.Get<EngineDataSource>(m_poJobStatusDataSource) as JobStatusSource;
            return oSource != null && oSource.DeleteJob(sJobId);
        }
    }

    public partial class UserPropertiesDataSourceClr
    {
        public unsafe UserPropertiesDataSourceClr(IPrinterPropertyBag hUserPropertyBag, IPrinterPropertyBag hDriverPropertyBag, string sQueueName, int iInstallAndRunService)
        {
            // Built in the same order as the saved settings wrapper: driver access and driver bag
            // first, then the user bag that takes the driver bag as its capabilities.
            m_hInteropDriverPropertyBagAccessClr = new InteropPrinterPropertyBagAccessClr(hDriverPropertyBag);
            m_poDriverPropertyBag = ObrefenDriverPropertyBag.Construct((ObrefenDriverPropertyBag*)NativeModule.New(208ul), m_hInteropDriverPropertyBagAccessClr.GetIPrinterPropertyBagAccess());
            m_hInteropUserPropertyBagAccessClr = new InteropPrinterPropertyBagAccessClr(hUserPropertyBag);
            m_poUserPropertyBag = ObrefenUserPropertyBag.Construct((ObrefenUserPropertyBag*)NativeModule.New(24ul), m_hInteropUserPropertyBagAccessClr.GetIPrinterPropertyBagAccess(), (IDriverCapabilities*)m_poDriverPropertyBag);
            // The user properties source reads and writes through the Impl behind the user bag's
            // access pointer.
            m_poUserPropertiesDataSource = DataSource.Create<UserPropertiesDataSource>(new UserPropertiesSource(
                NativeHandle.Get<InteropPrinterPropertyBagAccess.Impl>(m_hInteropUserPropertyBagAccessClr.GetIPrinterPropertyBagAccess())));
        }
    }

    public partial class CbrThreadedBidiDataSourceClr
    {
        public unsafe CbrThreadedBidiDataSourceClr(IPrinterPropertyBag hDriverPropertyBag, string sQueueName, string sCreatorNamePdl)
        {
            m_hInteropDriverPropertyBagAccessClr = new InteropPrinterPropertyBagAccessClr(hDriverPropertyBag);
            // Only the driver bag is prepared here; the data source itself is a plain
            // EngineDataSource.
            m_poDriverPropertyBag = ObrefenDriverPropertyBag.Construct((ObrefenDriverPropertyBag*)NativeModule.New(208ul), m_hInteropDriverPropertyBagAccessClr.GetIPrinterPropertyBagAccess());
            m_poCbrThreadedBidiDataSource = DataSource.Create<CbrThreadedBidiDataSource>(new EngineDataSource());
        }

        public virtual unsafe DataSource* GetNativeDataSourceObject()
        {
            return (DataSource*)m_poCbrThreadedBidiDataSource;
        }
    }

    public partial class DeviceCapabilityDataSourceClr
    {
        public unsafe DeviceCapabilityDataSourceClr(IPrinterPropertyBag hDriverPropertyBag, string sQueueName, [MarshalAs(UnmanagedType.U1)] bool fDeviceSettingsApplication)
        {
            m_hInteropPrinterPropertyBagAccessClr = new InteropPrinterPropertyBagAccessClr(hDriverPropertyBag);
            // The driver bag is built from the access object, and the capability data source is a
            // plain EngineDataSource.
            m_poDriverPropertyBag = ObrefenDriverPropertyBag.Construct((ObrefenDriverPropertyBag*)NativeModule.New(208ul), m_hInteropPrinterPropertyBagAccessClr.GetIPrinterPropertyBagAccess());
            m_poDeviceCapabilityDataSource = DataSource.Create<DeviceCapabilityDataSource>(new EngineDataSource());
        }

        public virtual unsafe DataSource* GetNativeDataSourceObject()
        {
            return (DataSource*)m_poDeviceCapabilityDataSource;
        }
    }

    public partial class InteropDataSourceClr
    {
        /// <summary>
        /// Returns the interop block through its DataSource base pointer, in the same way as the
        /// other wrappers.
        /// </summary>
        public virtual unsafe DataSource* GetNativeDataSourceObject()
        {
            return (DataSource*)m_poInteropDataSource;
        }
    }

    public partial class InteropPrinterPropertyBagAccessClr
    {
        public unsafe InteropPrinterPropertyBagAccessClr(IPrinterPropertyBag hPrinterPropertyBag)
        {
            m_hPrinterPropertyBag = hPrinterPropertyBag;
            // Each delegate is stored in a field before it is handed to native code. This ties its
            // lifetime to this wrapper, so the callbacks stay reachable for as long as the wrapper
            // is.
            m_oGetPrinterPropertyBagBoolClrDelegate = GetPrinterPropertyBagBoolClr;
            m_oGetPrinterPropertyBagIntegerClrDelegate = GetPrinterPropertyBagIntegerClr;
            m_oGetPrinterPropertyBagStringClrDelegate = GetPrinterPropertyBagStringClr;
            m_oSetPrinterPropertyBagBoolClrDelegate = SetPrinterPropertyBagBoolClr;
            m_oSetPrinterPropertyBagIntegerClrDelegate = SetPrinterPropertyBagIntegerClr;
            m_oSetPrinterPropertyBagStringClrDelegate = SetPrinterPropertyBagStringClr;
            m_oSetPrinterPropertyBagBytesClrDelegate = SetPrinterPropertyBagBytesClr;
            // The seven delegates are packed into one Impl and registered with NativeHandle, which
            // yields the native access pointer that property bag blocks are built on.
            m_poInteropPrinterPropertyBagAccess = NativeHandle.Create<InteropPrinterPropertyBagAccess>(new InteropPrinterPropertyBagAccess.Impl
            {
                GetBool = m_oGetPrinterPropertyBagBoolClrDelegate,
                GetInteger = m_oGetPrinterPropertyBagIntegerClrDelegate,
                GetString = m_oGetPrinterPropertyBagStringClrDelegate,
                SetBool = m_oSetPrinterPropertyBagBoolClrDelegate,
                SetInteger = m_oSetPrinterPropertyBagIntegerClrDelegate,
                SetString = m_oSetPrinterPropertyBagStringClrDelegate,
                SetBytes = m_oSetPrinterPropertyBagBytesClrDelegate
            });
        }
    }

    public partial class InteropPrinterPropertyBagAccessClr
    {
        /// <summary>
        /// Reads a string property into rcsValue, whose previous text is freed.
        /// </summary>
        public unsafe void GetPrinterPropertyBagStringClr(CXString* krcsPrinterPropertyName, CXString* rcsValue)
        {
            try
            {
                // The name is read by treating the CXString's first field as a pointer to a
                // null-terminated UTF-16 string. The bag is queried before anything is released,
                // so if GetString throws, rcsValue keeps its old text.
                string sValue = m_hPrinterPropertyBag.GetString(new string(*(char**)krcsPrinterPropertyName));
                // The old text is freed only after the new value is known, and then the newly
                // allocated copy is stored in its place.
                CXString.ReleaseText(rcsValue);
                *(char**)rcsValue = NativeStrings.Allocate(sValue);
            }
            finally
            {
                // KeepAlive keeps this wrapper reachable until the callback returns, so it cannot
                // be collected while native code is still inside the call.
                System.GC.KeepAlive(this);
            }
        }
    }

    public partial class InteropPrintTicketAccessClr
    {
        public unsafe InteropPrintTicketAccessClr(IAbstractPrintTicket hPrintTicket)
        {
            m_hoPrintTicket = hPrintTicket;
            // The ticket is registered with NativeHandle inside an Impl, which gives native code
            // an access pointer; the managed ticket is also kept in a field.
            m_poInteropPrintTicketAccess = NativeHandle.Create<InteropPrintTicketAccess>(new InteropPrintTicketAccess.Impl { PrintTicket = hPrintTicket });
        }
    }

    public partial class InteropQueuePropertyBagAccessClr
    {
        public unsafe InteropQueuePropertyBagAccessClr(string sQueueName, QueuePropertyBag hQueuePropertyBag)
        {
            m_sQueueName = sQueueName;
            m_hoQueuePropertyBag = hQueuePropertyBag;
            // Both callbacks are kept in fields so they live as long as the wrapper. The Impl also
            // carries the queue name and bag for native use.
            m_oSetRawIpOrHostNameAndDoSimpleCleanupOfStaleDataClrDelegate = SetRawIpOrHostNameAndDoSimpleCleanupOfStaleDataClr;
            m_oSetSnmpReadCommunityNameClrDelegate = SetSnmpReadCommunityNameClr;
            m_poInteropQueuePropertyBagAccess = NativeHandle.Create<InteropQueuePropertyBagAccess>(new InteropQueuePropertyBagAccess.Impl
            {
                QueueName = sQueueName,
                QueuePropertyBag = hQueuePropertyBag,
                SetRawIpOrHostName = m_oSetRawIpOrHostNameAndDoSimpleCleanupOfStaleDataClrDelegate,
                SetSnmpReadCommunityName = m_oSetSnmpReadCommunityNameClrDelegate
            });
        }
    }

    /// <summary>
    /// The printer's stock library as the data model holds it (see StockLibrary).
    /// </summary>
    public partial class StockLibraryServicesClr
    {
        /// <summary>
        /// The model is looked up through the manager on every access rather than cached.
        /// </summary>
        private unsafe DataModel Model => DataModelManager.ModelOf(m_roDataModelManager);

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsStockLibrarySupported()
        {
            return StockLibrary.IsSupported(Model);
        }

        /// <summary>
        /// 0 (loaded) when the model holds the library, else 1 (in limbo: the printer has not
        /// given it).
        /// </summary>
        public int LoadStockLibraryFromCacheOrDevice()
        {
            // The library is loaded from the device only if the model does not already hold it.
            if (!StockLibrary.IsLoaded(Model))
            {
                LoadStockLibraryFromDevice();
            }
            // The state is checked again because a reload does not guarantee a library. For
            // example, if the library is not loaded and Reload leaves it missing, the method
            // returns InLimbo; if it was loaded from the start, it returns Loaded without a
            // reload.
            return StockLibrary.IsLoaded(Model) ? StockLibrary.Loaded : StockLibrary.InLimbo;
        }

        public void LoadStockLibraryFromDevice()
        {
            StockLibrary.Reload(Model);
        }

        public void UseStockFromLibrary(uint uiStockIndex, FeatureIdentifierClr hoContext)
        {
            // A null context is turned into SettingPath.Empty rather than dereferenced.
            StockLibrary.UseStock(Model, uiStockIndex, hoContext != null ? hoContext.Path : SettingPath.Empty);
        }
    }

    public partial class DataModelInstanceClr
    {
        /// <summary>
        /// The shorter constructor chains to the full one with fReadOnlyMode set to false.
        /// </summary>
        public unsafe DataModelInstanceClr(BuiltInDataSourceSetEnumClr eBuiltInDataSourceSet, DataModelModeEnumClr eDataModelMode, string sDataRootDirectory)
            : this(eBuiltInDataSourceSet, eDataModelMode, sDataRootDirectory, false)
        {
        }

        public unsafe DataModelInstanceClr(BuiltInDataSourceSetEnumClr eBuiltInDataSourceSet, DataModelModeEnumClr eDataModelMode, string sDataRootDirectory, [MarshalAs(UnmanagedType.U1)] bool fReadOnlyMode)
        {
            // The wrapper list starts empty before the native instance is created.
            m_DataSourceList = new System.Collections.Generic.List<IDataSourceClr>();
            m_pDataModelInstance = DataModelInstance.Create(eBuiltInDataSourceSet, eDataModelMode, sDataRootDirectory, fReadOnlyMode);
        }
    }

    public partial class TransactionRefClr
    {
        internal unsafe TransactionRefClr(TransactionRef* pTransactionRef)
        {
            // The pointer is stored as given; nothing is allocated here.
            m_pTransactionRef = pTransactionRef;
        }
    }

    /// <summary>
    /// How the queue property bag source loads: just the queue's own bag, the device settings
    /// program's view, or the single queue property bag of a print dialog.
    /// </summary>
    public enum QueuePropertyBagDataModelTypeEnumClr
    {
        SimpleDataModel = 0,
        DeviceSettings = 1,
        DATA_MODEL_QUEUEPROPERTYBAGDATA_MODEL_SINGLETON_QUEUE_PROPERTY_BAG = 2
    }

    /// <summary>
    /// Whether the queue property bag source warms up its services: as detected, only warm up, no
    /// warm-up, or the warm-up of a plain main window.
    /// </summary>
    public enum WarmUpModeEnumClr
    {
        AsDetected = 0,
        /// <summary>
        /// The alias has the same value, 0, so the two names compare equal.
        /// </summary>
        AsDetectedAsDetected = AsDetected,
        WarmUpServicesWarmupOnlyClr = 1,
        WarmUpServicesNoWarmupClr = 2,
        PlainMainWindowWarmUp = 3
    }

    /// <summary>
    /// The queue's property bag (device address, SNMP community, installable options...) as a
    /// data source, through the same queue property bag access the XML configuration source uses.
    /// </summary>
    public class QueuePropertyBagDataSourceClr : IDataSourceClr, IDisposable
    {
        /// <summary>
        /// Access object that the native queue source reaches through its Impl; it is disposed
        /// last.
        /// </summary>
        private InteropQueuePropertyBagAccessClr m_hInteropQueuePropertyBagAccessClr;
        private InteropPrinterPropertyBagAccessClr m_hInteropDriverPropertyBagAccessClr;
        /// <summary>
        /// The native block allocated in the constructor; it is null once ReleaseNativeResources
        /// has run.
        /// </summary>
        private unsafe QueuePropertyBagDataSource* m_poQueuePropertyBagDataSource;

        public unsafe QueuePropertyBagDataSourceClr(string sQueueName, [MarshalAs(UnmanagedType.U1)] bool fIsLocalQueue, string sDataModelMode, QueuePropertyBag hQueuePropertyBag,
                                                    IPrinterPropertyBag hDriverPropertyBag, WarmUpModeEnumClr eWarmUpMode, QueuePropertyBagDataModelTypeEnumClr eDataModelType, int iInstallAndRunService)
        {
            m_hInteropQueuePropertyBagAccessClr = new InteropQueuePropertyBagAccessClr(sQueueName, hQueuePropertyBag);
            m_hInteropDriverPropertyBagAccessClr = new InteropPrinterPropertyBagAccessClr(hDriverPropertyBag);
            // The raw block is allocated here and attached directly, not through
            // DataSource.Create. ReleaseNativeResources frees it with the same size, 272.
            m_poQueuePropertyBagDataSource = (QueuePropertyBagDataSource*)NativeModule.New(272ul);
            // The source gets the queue and driver access Impls, and its flag is true only when
            // eDataModelType is DeviceSettings; SimpleDataModel and the singleton type both give
            // false.
            NativeHandle.Attach(m_poQueuePropertyBagDataSource, new QueuePropertyBagSource(NativeHandle.Get<InteropQueuePropertyBagAccess.Impl>(m_hInteropQueuePropertyBagAccessClr.GetIQueuePropertyBagAccess()),
                NativeHandle.Get<InteropPrinterPropertyBagAccess.Impl>(m_hInteropDriverPropertyBagAccessClr.GetIPrinterPropertyBagAccess()), eDataModelType == QueuePropertyBagDataModelTypeEnumClr.DeviceSettings));
        }

        /// <summary>
        /// Hands the model the queue property bag block through its DataSource base pointer.
        /// </summary>
        public virtual unsafe DataSource* GetNativeDataSourceObject()
        {
            return (DataSource*)m_poQueuePropertyBagDataSource;
        }

        private unsafe void ReleaseNativeResources()
        {
            if (m_poQueuePropertyBagDataSource != null)
            {
                // The source is destroyed before its memory is freed, and the size given to Delete
                // matches the one given to New.
                NativeHandle.DestroyDataSource(m_poQueuePropertyBagDataSource);
                NativeModule.Delete(m_poQueuePropertyBagDataSource, 272ul);
            }
            m_poQueuePropertyBagDataSource = null;
            // The driver access is disposed, then the queue access; both happen after the native
            // block is gone, and each field is nulled so a repeat call skips it.
            if (m_hInteropDriverPropertyBagAccessClr != null)
            {
                m_hInteropDriverPropertyBagAccessClr.Dispose();
                m_hInteropDriverPropertyBagAccessClr = null;
            }
            if (m_hInteropQueuePropertyBagAccessClr != null)
            {
                m_hInteropQueuePropertyBagAccessClr.Dispose();
                m_hInteropQueuePropertyBagAccessClr = null;
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the disposing path releases anything; a call with false leaves all resources as
            // they are.
            if (disposing)
            {
                ReleaseNativeResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize follows a completed release, and KeepAlive holds the object
            // reachable until Dispose returns.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
