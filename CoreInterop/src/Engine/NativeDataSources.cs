/*
 * Gives native code 8-byte blocks that stand for managed objects. NativeHandle ties each block to
 * a managed object: an EngineDataSource, a property-bag wrapper or a print-ticket wrapper. Methods
 * called on the block's address fetch that object back through NativeHandle.Get. Construct methods
 * attach a new object to a block the caller supplies and return that block, while Create methods
 * return a block from NativeHandle.Create. The XmlConfigDataSource source parses the queue's
 * configuration string and writes each usable feature into its Model's declarations, layers and
 * states. The property-bag wrappers pass strings to native delegates through CXString buffers that
 * are freed after each call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CoreInterop;
using CoreInterop.Engine;
using static ObbeNo.DataModelIdsClr;

/// <summary>
/// Any data source added to a data model; the block holds the source's EngineDataSource. The
/// typed data source structs below are the same kind of block.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct DataSource
{
    /// <summary>
    /// This field only gives the struct its 8-byte size. The code here never reads it; it reaches
    /// the source by handing the struct's address to NativeHandle.
    /// </summary>
    private long m_hSource;

    /// <summary>
    /// Hands the source to NativeHandle.Create and returns a block pointer of type T. T can be any
    /// unmanaged struct, so the typed data source blocks can share this path.
    /// </summary>
    internal static T* Create<T>(EngineDataSource oSource) where T : unmanaged => NativeHandle.Create<T>(oSource);

    internal static void PerformPreDestructTasks(void* p)
    {
        // Resolves the managed source attached to the block at p. When Get yields null, the method
        // returns without doing anything.
        EngineDataSource oSource = NativeHandle.Get<EngineDataSource>(p);
        if (oSource != null)
        {
            oSource.PerformPreDestructTasks();
        }
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct AnnotationDataSource
{
    private long m_hSource;

    internal static AnnotationDataSource* Construct(AnnotationDataSource* p, IObrefenUserPropertiesAccess* piUserProperties, ObrefenDriverPropertyBag* poDriverPropertyBag)
    {
        // Either incoming pointer may be null. A null pointer gives a null wrapper, and the store
        // then receives null for that bag instead of failing the construction.
        ObrefenUserPropertyBag.Impl oUser = piUserProperties != null ? NativeHandle.Get<ObrefenUserPropertyBag.Impl>(piUserProperties) : null;
        ObrefenDriverPropertyBag.Impl oDriver = poDriverPropertyBag != null ? NativeHandle.Get<ObrefenDriverPropertyBag.Impl>(poDriverPropertyBag) : null;
        // The store receives each wrapper's inner PropertyBag, not the wrapper itself. Then p is
        // returned, so the caller's block now carries the store.
        NativeHandle.Attach(p, new AnnotationStore(oUser != null ? oUser.PropertyBag : null, oDriver != null ? oDriver.PropertyBag : null));
        return p;
    }

    public void PerformPreDestructTasks()
    {
        // fixed takes the struct's own address, which is the key NativeHandle.Get resolves. The
        // call therefore has to be made on the native block itself: on a copy, &this would be
        // another address.
        fixed (AnnotationDataSource* p = &this) { DataSource.PerformPreDestructTasks(p); }
    }
}

internal unsafe partial struct SavedSettingsDataSource
{
    public void PerformPreDestructTasks()
    {
        // Follows the same pattern as AnnotationDataSource: it pins this and forwards its address,
        // so it must be called on the block itself.
        fixed (SavedSettingsDataSource* p = &this) { DataSource.PerformPreDestructTasks(p); }
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct ApplicationConstraintDataSource
{
    private long m_hSource;

    public void PerformPreDestructTasks()
    {
        fixed (ApplicationConstraintDataSource* p = &this) { DataSource.PerformPreDestructTasks(p); }
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct DeviceStatusDataSource
{
    private long m_hSource;

    public void PerformPreDestructTasks()
    {
        fixed (DeviceStatusDataSource* p = &this) { DataSource.PerformPreDestructTasks(p); }
    }

    /// <summary>
    /// Returns false and launches nothing.
    /// </summary>
    public bool LaunchSmartESolutionsWebLink() => false;

    /// <summary>
    /// Whether the model the source is in holds the printer's LDAP server.
    /// </summary>
    public bool GetLDAPServerSettings()
    {
        fixed (DeviceStatusDataSource* p = &this)
        {
            // The as-cast yields null when the attached source is not a DeviceStatusSource. The
            // method then returns false instead of throwing.
            DeviceStatusSource oSource = NativeHandle.Get<EngineDataSource>(p) as DeviceStatusSource;
            // True only when a DeviceStatusSource is attached and HasLdapServerSettings accepts
            // the model that source is attached to.
            return oSource != null && DeviceStatusSource.HasLdapServerSettings(oSource.AttachedModel);
        }
    }

    /// <summary>
    /// Always reports false, and the cancel method below does nothing. Callers therefore never see
    /// an active thread.
    /// </summary>
    public bool IsSmartESolutionsThreadActive() => false;

    public void CancelSmartESolutionsThreadIfActive()
    {
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct EnvironmentDataSource
{
    private long m_hSource;

    public void PerformPreDestructTasks()
    {
        fixed (EnvironmentDataSource* p = &this) { DataSource.PerformPreDestructTasks(p); }
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct JobStatusDataSource
{
    private long m_hSource;

    public void PerformPreDestructTasks()
    {
        fixed (JobStatusDataSource* p = &this) { DataSource.PerformPreDestructTasks(p); }
    }
}

internal unsafe partial struct UserPropertiesDataSource
{
    public void PerformPreDestructTasks()
    {
        fixed (UserPropertiesDataSource* p = &this) { DataSource.PerformPreDestructTasks(p); }
    }

    public void SetInitialApplicationUiMode()
    {
        // Unlike GetLDAPServerSettings, this uses a direct cast. A source of another type throws
        // InvalidCastException instead of being skipped.
        fixed (UserPropertiesDataSource* p = &this) { ((UserPropertiesSource)NativeHandle.Get<EngineDataSource>(p)).SetInitialApplicationUiMode(); }
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct ApplicationContextDataSource
{
    private long m_hSource;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct DriverPropertyBagDataSource
{
    private long m_hSource;
}

/// <summary>
/// The overridden defaults: while this source is in a model, the defaults a user sets override
/// the factory defaults. The default print ticket of the context (the user's, or the device's)
/// gives those defaults.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct OverriddenDefaultsDataSource
{
    private long m_hSource;

    /// <summary>
    /// The source behind an OverriddenDefaultsDataSource block. It holds only the print ticket
    /// captured at Create.
    /// </summary>
    internal sealed class Impl : EngineDataSource
    {
        public VoyagerDesktopUtilities.PrintTicketUtilities.IAbstractPrintTicket DefaultPrintTicket;

        public override void IntegrateSourceData()
        {
            // The flag is set before the import, so the model already shows overridden defaults as
            // active while the ticket's values are written into the OverriddenDefault layer.
            Model.OverriddenDefaultsActive = true;
            PrintTicketSource.Import(Model, DefaultPrintTicket, SettingsLayer.OverriddenDefault);
        }
    }

    public static OverriddenDefaultsDataSource* Create(PrintTicketDataSource* poPrintTicketDataSource, ApplicationContext.ExplorerContext eContext, IPrintTicketAccess* piPrintTicketAccess)
    {
        // A null piPrintTicketAccess gives a null wrapper. DefaultPrintTicket is then null when
        // IntegrateSourceData later imports it.
        InteropPrintTicketAccess.Impl oAccess = piPrintTicketAccess != null ? NativeHandle.Get<InteropPrintTicketAccess.Impl>(piPrintTicketAccess) : null;
        // Of the arguments, only the print ticket from the access wrapper is kept in the new Impl.
        return NativeHandle.Create<OverriddenDefaultsDataSource>(new Impl { DefaultPrintTicket = oAccess != null ? oAccess.PrintTicket : null });
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct DeviceCapabilityDataSource
{
    private long m_hSource;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct CbrThreadedBidiDataSource
{
    private long m_hSource;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct InteropDataSource
{
    private long m_hSource;
}

internal unsafe partial struct XmlConfigDataSource
{
    internal sealed class Impl : EngineDataSource
    {
        public readonly DataModelIds.DataModelModeEnum Mode;
        public readonly ApplicationContext.ExplorerContext Context;
        public readonly InteropQueuePropertyBagAccess.Impl QueuePropertyBag;

        /// <summary>
        /// All three inputs are stored once and stay readonly. IntegrateSourceData reads the queue
        /// property bag from QueuePropertyBag.
        /// </summary>
        public Impl(DataModelIds.DataModelModeEnum eMode, ApplicationContext.ExplorerContext eContext, InteropQueuePropertyBagAccess.Impl oQueuePropertyBag)
        {
            Mode = eMode;
            Context = eContext;
            QueuePropertyBag = oQueuePropertyBag;
        }

        /// <summary>
        /// The configuration-restriction message of a setting the administrator enforces.
        /// </summary>
        internal const string EnforcedByAdmin = "IDS_ENFORCED_BY_ADMIN";

        /// <summary>
        /// The queue's configuration as CalvaRel stores it in the queue property bag
        /// (ObrefenQueuePrePostConfiguration, read with CalvaRel's own ConfigurationFeatureSet):
        /// each configured feature is declared, an option with the values the configuration knows
        /// for it (added to those an earlier source declared), and its configured value is its
        /// default (the factory default and the active defaults). By its Behavior the value is
        /// also the current one: a DEFAULT only where no earlier source gave one, an
        /// ENFORCED_DEFAULT and an ENFORCED_SETTING always; an ENFORCED_SETTING is restricted
        /// with the message EnforcedByAdmin (an option's other values, any other feature itself).
        /// </summary>
        public override void IntegrateSourceData()
        {
            // The configuration comes from the queue property bag as one string. A null string
            // becomes an empty byte array before parsing.
            string sConfiguration = QueuePropertyBag.QueuePropertyBag.ObrefenQueuePropertiesReader.GetObrefenQueuePrePostConfiguration();
            EvvoNor.ConfigurationFeatureSet oConfiguration;
            // If parsing throws any exception, the method returns before touching the Model, so
            // the source contributes nothing.
            try
            {
                oConfiguration = new EvvoNor.ConfigurationFeatureSet(System.Text.Encoding.UTF8.GetBytes(sConfiguration ?? ""));
            }
            catch (Exception)
            {
                return;
            }
            // Maps a feature plus its configuration name to an option value. It also lists every
            // value the configuration knows for a feature.
            EvvoNor.XmlConfigOptionValueDictionary oValues = new EvvoNor.XmlConfigOptionValueDictionary();
            foreach (EvvoNor.ConfigurationFeature oFeature in oConfiguration.Features)
            {
                // The path is the feature's parent features followed by the feature itself. For
                // example, parents A and B with feature C give A/B/C, and a feature without
                // parents gives just C.
                List<FeatureEnum> path = oFeature.HasParentFeatures() ? new List<FeatureEnum>(oFeature.ParentFeatures) : new List<FeatureEnum>();
                path.Add(oFeature.Feature);
                SettingPath oPath = SettingPath.Of(path.ToArray());
                // The lookup runs for every feature, but only the Option case uses it. A null
                // entry means the configured name maps to no known value, so that option is
                // skipped.
                EvvoNor.XmlConfigOptionValueEntry oOption = oValues.GetEntryByFeatureAndXmlConfigName(oFeature.Feature, oFeature.XmlConfigValue);
                object oValue;
                // values stays null for every kind except Option. That null later tells Restrict
                // to restrict the whole feature instead of individual values.
                List<ValueEnum> values = null;
                // The kind the Model already assigns to the path decides how the configured text
                // becomes a value. An integer such as "5" becomes 5; text that does not parse,
                // such as "five", is skipped, as is any kind not listed.
                switch (Model.KindOf(oPath))
                {
                    case FeatureKind.Option:
                        if (oOption == null)
                        {
                            continue;
                        }
                        oValue = oOption.Value;
                        values = oValues.GetValuesOfFeature(oFeature.Feature);
                        break;
                    case FeatureKind.Boolean:
                        oValue = oFeature.BooleanValue;
                        break;
                    case FeatureKind.String:
                        oValue = oFeature.XmlConfigValue;
                        break;
                    case FeatureKind.Integer:
                        int iValue;
                        if (!int.TryParse(oFeature.XmlConfigValue, out iValue))
                        {
                            continue;
                        }
                        oValue = iValue;
                        break;
                    default:
                        continue;
                }
                // An undeclared feature is added as supported, with the option's values or null.
                // For an already declared option, SetSupportedValues is called with true and the
                // values merge with those an earlier source declared.
                if (!Model.IsSupported(oPath))
                {
                    Model.AddFeatureAsSupported(oPath, false, values);
                }
                else if (values != null)
                {
                    Model.SetSupportedValues(oPath, values, true);
                }
                // Every accepted feature gets its configured value in both the factory default
                // layer and the Model's active default layer, whatever its Behavior.
                Model.SetValue(SettingsLayer.FactoryDefault, oPath, oValue);
                Model.SetValue(Model.ActiveDefaultLayer, oPath, oValue);
                object oCurrent;
                // Current is written unless the Behavior is DEFAULT and an earlier source already
                // gave a current value. For example, a DEFAULT of Duplex leaves an existing
                // current Simplex alone, while an ENFORCED_DEFAULT of Duplex replaces it.
                if (oFeature.Behavior != EvvoNor.ConfigurationFeature.BehaviorEnum.DEFAULT || !Model.TryGetValue(SettingsLayer.Current, oPath, out oCurrent))
                {
                    Model.SetValue(SettingsLayer.Current, oPath, oValue);
                }
                if (oFeature.Behavior == EvvoNor.ConfigurationFeature.BehaviorEnum.ENFORCED_SETTING)
                {
                    // For options, the boxed option value is unboxed as the enforced value. For
                    // other kinds, null is passed, which restricts the feature as a whole.
                    Restrict(oPath, values != null ? (ValueEnum?)oValue : null);
                }
            }
        }

        /// <summary>
        /// Restricts an enforced setting: every value of an option but eEnforced, any other
        /// feature itself; the feature carries the configuration-restriction message.
        /// </summary>
        private void Restrict(SettingPath oPath, ValueEnum? eEnforced)
        {
            // The EnforcedByAdmin message is set on the feature's info button in both branches,
            // before the restriction itself.
            Model.ChangeState(oPath, ObbeNo.ObserverEnumsClr.FeatureChangeEnum.FEAT_CHANGE_STATE_CHANGED, d => d.InfoBtnMsg, (d, v) => d.InfoBtnMsg = v, EnforcedByAdmin);
            if (eEnforced == null)
            {
                // This is the branch for non-option features. The whole feature is marked
                // restricted, and no per-value states are built.
                Model.ChangeState(oPath, ObbeNo.ObserverEnumsClr.FeatureChangeEnum.FEAT_CHANGE_STATE_CHANGED, d => d.FeatureRestricted, (d, v) => d.FeatureRestricted = v, true);
                return;
            }
            Dictionary<ValueEnum, ObbeNo.OptionWithStateCS> states = new Dictionary<ValueEnum, ObbeNo.OptionWithStateCS>();
            // The loop reads the declaration's supported values after IntegrateSourceData has
            // merged them, so values declared by earlier sources are restricted as well. For
            // example, with Simplex and Duplex and Duplex enforced, Simplex becomes restricted
            // with EnforcedByAdmin and Duplex stays unrestricted with empty texts.
            foreach (ValueEnum eValue in Model.FindDecl(oPath).SupportedValues)
            {
                states[eValue] = eValue == eEnforced ? new ObbeNo.OptionWithStateCS(eValue, false, "", "") : new ObbeNo.OptionWithStateCS(eValue, true, EnforcedByAdmin, "");
            }
            // All option states are applied in one change, which raises a single
            // options-state-changed notification for the feature.
            Model.ChangeState(oPath, ObbeNo.ObserverEnumsClr.FeatureChangeEnum.FEAT_CHANGE_OPTIONS_STATE_CHANGED, d => d.OptionStates, (d, v) => d.OptionStates = v, states);
        }
    }
}

/// <summary>
/// The driver's property bag as the data sources read it.
/// </summary>
internal unsafe partial struct ObrefenDriverPropertyBag
{
    internal sealed class Impl
    {
        public readonly InteropPrinterPropertyBagAccess.Impl PropertyBag;

        public Impl(InteropPrinterPropertyBagAccess.Impl oPropertyBag)
        {
            PropertyBag = oPropertyBag;
        }
    }

    public static ObrefenDriverPropertyBag* Construct(ObrefenDriverPropertyBag* p, IPrinterPropertyBagAccess* piPrinterPropertyBagAccess)
    {
        // Unlike AnnotationDataSource.Construct, there is no null check before NativeHandle.Get.
        // The wrapper is attached to the caller's block p, which is then returned.
        NativeHandle.Attach(p, new Impl(NativeHandle.Get<InteropPrinterPropertyBagAccess.Impl>(piPrinterPropertyBagAccess)));
        return p;
    }

    public void PerformPreDestructTasks()
    {
    }
}

/// <summary>
/// The user's property bag, with the driver's capabilities beside it.
/// </summary>
internal unsafe partial struct ObrefenUserPropertyBag
{
    internal sealed class Impl
    {
        public readonly InteropPrinterPropertyBagAccess.Impl PropertyBag;
        public readonly ObrefenDriverPropertyBag.Impl DriverCapabilities;

        public Impl(InteropPrinterPropertyBagAccess.Impl oPropertyBag, ObrefenDriverPropertyBag.Impl oDriverCapabilities)
        {
            PropertyBag = oPropertyBag;
            DriverCapabilities = oDriverCapabilities;
        }
    }

    public static ObrefenUserPropertyBag* Construct(ObrefenUserPropertyBag* p, IPrinterPropertyBagAccess* piPrinterPropertyBagAccess, IDriverCapabilities* piDriverCapabilities)
    {
        // The IDriverCapabilities block is read as carrying an ObrefenDriverPropertyBag.Impl. The
        // user bag and that driver wrapper are stored side by side.
        NativeHandle.Attach(p, new Impl(NativeHandle.Get<InteropPrinterPropertyBagAccess.Impl>(piPrinterPropertyBagAccess), NativeHandle.Get<ObrefenDriverPropertyBag.Impl>(piDriverCapabilities)));
        return p;
    }

    public void PerformPreDestructTasks()
    {
    }
}

/// <summary>
/// A printer property bag reached through the delegates of an InteropPrinterPropertyBagAccessClr.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct InteropPrinterPropertyBagAccess
{
    private long m_hAccess;

    /// <summary>
    /// Holds the native get and set delegates for each value type. The methods below go through
    /// GetString and SetString only.
    /// </summary>
    internal sealed class Impl
    {
        public InteropPrinterPropertyBagAccessClr.GetPrinterPropertyBagBoolClrDelegate GetBool;
        public InteropPrinterPropertyBagAccessClr.GetPrinterPropertyBagIntegerClrDelegate GetInteger;
        public InteropPrinterPropertyBagAccessClr.GetPrinterPropertyBagStringClrDelegate GetString;
        public InteropPrinterPropertyBagAccessClr.GetPrinterPropertyBagBytesClrDelegate GetBytes;
        public InteropPrinterPropertyBagAccessClr.SetPrinterPropertyBagBoolClrDelegate SetBool;
        public InteropPrinterPropertyBagAccessClr.SetPrinterPropertyBagIntegerClrDelegate SetInteger;
        public InteropPrinterPropertyBagAccessClr.SetPrinterPropertyBagStringClrDelegate SetString;
        public InteropPrinterPropertyBagAccessClr.SetPrinterPropertyBagBytesClrDelegate SetBytes;

        /// <summary>
        /// A string property of the bag, or null when the bag does not hold it.
        /// </summary>
        public string ReadString(string sName)
        {
            // The name buffer and an empty output buffer are created before the try block. The
            // finally block frees both whether the read succeeds, fails or returns.
            CXString* pName = CXString.Create(sName);
            CXString* pValue = CXString.Create("");
            try
            {
                // GetString fills pValue. The backing store is copied into a managed string before
                // finally frees the buffer.
                GetString(pName, pValue);
                return new string(pValue->m_psBackingStore);
            }
            catch (Exception)
            {
                // Any exception from the delegate or from the copy is reported as null, the same
                // result as a missing property.
                return null;
            }
            finally
            {
                CXString.Free(pName);
                CXString.Free(pValue);
            }
        }

        /// <summary>
        /// Unlike ReadString, this catches nothing: an exception from SetString reaches the caller.
        /// Both buffers are still freed.
        /// </summary>
        public void WriteString(string sName, string sValue)
        {
            CXString* pName = CXString.Create(sName);
            CXString* pValue = CXString.Create(sValue);
            try
            {
                SetString(pName, pValue);
            }
            finally
            {
                CXString.Free(pName);
                CXString.Free(pValue);
            }
        }
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct IPrinterPropertyBagAccess
{
    private long m_hAccess;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct IDriverCapabilities
{
    private long m_hAccess;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct IObrefenUserPropertiesAccess
{
    private long m_hAccess;
}

/// <summary>
/// A queue property bag reached through the delegates of an InteropQueuePropertyBagAccessClr.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct InteropQueuePropertyBagAccess
{
    private long m_hAccess;

    internal sealed class Impl
    {
        /// <summary>
        /// The name and the bag are set by code outside this struct. XmlConfigDataSource reads the
        /// configuration through QueuePropertyBag.
        /// </summary>
        public string QueueName;
        public Microsoft.Samples.Printing.PrinterExtension.QueuePropertyBag QueuePropertyBag;
        public InteropQueuePropertyBagAccessClr.SetRawIpOrHostNameAndDoSimpleCleanupOfStaleDataClrDelegate SetRawIpOrHostName;
        public InteropQueuePropertyBagAccessClr.SetSnmpReadCommunityNameClrDelegate SetSnmpReadCommunityName;

        /// <summary>
        /// Wraps the value in a CXString for the native delegate and frees it in finally.
        /// Exceptions from the delegate reach the caller.
        /// </summary>
        public void WriteRawIpOrHostName(string sValue)
        {
            CXString* pValue = CXString.Create(sValue);
            try
            {
                SetRawIpOrHostName(pValue);
            }
            finally
            {
                CXString.Free(pValue);
            }
        }

        /// <summary>
        /// Uses the same buffer pattern as WriteRawIpOrHostName: the buffer is freed even when
        /// SetSnmpReadCommunityName throws.
        /// </summary>
        public void WriteSnmpReadCommunityName(string sValue)
        {
            CXString* pValue = CXString.Create(sValue);
            try
            {
                SetSnmpReadCommunityName(pValue);
            }
            finally
            {
                CXString.Free(pValue);
            }
        }
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct IQueuePropertyBagAccess
{
    private long m_hAccess;
}

/// <summary>
/// A print ticket reached through the delegates of an InteropPrintTicketAccessClr.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct InteropPrintTicketAccess
{
    private long m_hAccess;

    internal sealed class Impl
    {
        public VoyagerDesktopUtilities.PrintTicketUtilities.IAbstractPrintTicket PrintTicket;
    }
}

/// <summary>
/// The print ticket interface native code sees, with its enums.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct IPrintTicketAccess
{
    private long m_hAccess;

    /// <summary>
    /// The members take their default values in declaration order, starting at zero with
    /// E_PRINT_SCHEMA_NONE. Reordering them would change the numbers the native side sees.
    /// </summary>
    public enum PrintSchemaConstrainedSettingNativeEnum
    {
        E_PRINT_SCHEMA_NONE,
        E_PRINT_SCHEMA_PRINT_TICKET,
        E_PRINT_SCHEMA_ADMIN,
        E_PRINT_SCHEMA_DEVICE
    }

    /// <summary>
    /// The members are numbered from zero, starting with E_NONE and ending with E_UNDEFINED, so
    /// their order fixes each member's value.
    /// </summary>
    public enum PrintTicketNamespace
    {
        E_NONE,
        E_PSK,
        E_FX,
        E_ICM,
        E_VOYAGER_EXTENSIONS,
        E_OBREFEN,
        E_FUTURE,
        E_UNDEFINED
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct IDataModelServiceProvider
{
    private long m_hProvider;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct DataModelObserverInterfaces
{
    private long m_hModel;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct FeatureServices
{
    private long m_hModel;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct NativeHandleArray
{
    private long m_hArray;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct NativeBlockB
{
    private long m_hBlock;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct NativeBlockC
{
    private long m_hBlock;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct RangeCapabilityPair
{
    /// <summary>
    /// With sequential layout, m_iMinimum takes the first four bytes and m_iMaximum the next four,
    /// filling the declared 8-byte size.
    /// </summary>
    public int m_iMinimum;
    public int m_iMaximum;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct ei
{
    private long m_hOptions;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct AttributeBytesIndexedList
{
    private long m_hList;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct AttributeParentList
{
    private long m_hList;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct DumpArgs
{
    private long m_hArgs;
}
