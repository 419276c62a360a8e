using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CoreInterop;
using CoreInterop.Engine;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.FeatureServicesEnumsClr;
using static ObbeNo.ObserverEnumsClr;

/// <summary>
/// The data model a DataModelManagerClr works against; the block holds the engine's DataModel.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct DataModelManager
{
    private long m_hModel;

    private DataModelManager* This { get { fixed (DataModelManager* p = &this) { return p; } } }

    internal DataModel Model => NativeHandle.Get<DataModel>(This);

    internal static DataModel ModelOf(DataModelManager* p) => NativeHandle.Get<DataModel>(p);
}

/// <summary>
/// The feature services view of the data model manager (the same block).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct DataModelFeatureServices
{
    private long m_hModel;
}

/// <summary>
/// The observer manager view of the data model manager (the same block).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct FeatureChangeObserverManager
{
    private long m_hModel;
}

/// <summary>
/// A data model being put together: the data sources added so far, then the model made from
/// them and the manager block that stands for it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
public unsafe struct DataModelInstance
{
    private long m_hInstance;

    private DataModelInstance* This { get { fixed (DataModelInstance* p = &this) { return p; } } }

    internal sealed class Impl
    {
        public readonly DataModel Model;
        public readonly List<EngineDataSource> Sources = new List<EngineDataSource>();
        public DataModelManager* Manager;

        public Impl(DataModel oModel)
        {
            Model = oModel;
        }
    }

    private Impl Instance => NativeHandle.Get<Impl>(This);

    /// <summary>
    /// A model whose first sources are the built-in ones of its set.
    /// </summary>
    public static DataModelInstance* Create(BuiltInDataSourceSetEnumClr eBuiltInDataSourceSet, DataModelModeEnumClr eDataModelMode, string sDataRootDirectory, bool fReadOnly)
    {
        Impl oInstance = new Impl(new DataModel((int)eBuiltInDataSourceSet, (int)eDataModelMode, sDataRootDirectory, fReadOnly));
        if (ApplicationFeaturesSource.IsInSet(eBuiltInDataSourceSet))
        {
            oInstance.Sources.Add(new ApplicationFeaturesSource());
        }
        return NativeHandle.Create<DataModelInstance>(oInstance);
    }

    public void AddDataSource(DataSource* pSource)
    {
        EngineDataSource oSource = NativeHandle.Get<EngineDataSource>(pSource);
        if (oSource != null)
        {
            Instance.Sources.Add(oSource);
        }
    }

    /// <summary>
    /// Makes the model: every source, in the order added, integrates its data into it; then a
    /// feature with a default and no current value takes its default.
    /// </summary>
    public void Instantiate()
    {
        Impl oInstance = Instance;
        if (oInstance.Manager != null)
        {
            return;
        }
        oInstance.Manager = NativeHandle.Create<DataModelManager>(oInstance.Model);
        foreach (EngineDataSource oSource in oInstance.Sources)
        {
            oSource.AttachTo(oInstance.Model);
            oInstance.Model.DataSources.Add(oSource);
        }
        oInstance.Model.BeginMassSet();
        try
        {
            foreach (EngineDataSource oSource in oInstance.Sources)
            {
                oSource.IntegrateSourceData();
            }
            // A feature given a default (as the driver's features are) but no current value by
            // the job's ticket, the user or the configuration has its default as current value.
            foreach (SettingPath oPath in oInstance.Model.PathsUnder(SettingsLayer.FactoryDefault, SettingPath.Empty))
            {
                object oValue;
                if (!oInstance.Model.TryGetValue(SettingsLayer.Current, oPath, out oValue) && oInstance.Model.TryGetEffectiveDefault(oPath, out oValue))
                {
                    oInstance.Model.SetValue(SettingsLayer.Current, oPath, oValue);
                }
            }
        }
        finally
        {
            oInstance.Model.EndMassSet();
        }
    }

    public DataModelManager* GetDataModelManager() => Instance.Manager;

    public void ReadyToUse()
    {
        Impl oInstance = Instance;
        oInstance.Model.ReadyForUse = true;
        foreach (EngineDataSource oSource in oInstance.Model.DataSources.ToArray())
        {
            oSource.DataModelReadyForUse();
        }
    }

    public void Destroy()
    {
        Impl oInstance = Instance;
        if (oInstance != null && oInstance.Manager != null)
        {
            NativeHandle.Free(oInstance.Manager);
            oInstance.Manager = null;
        }
        NativeHandle.Release(This);
    }
}

/// <summary>
/// A setting identifier: the id of an interned SettingPath.
/// </summary>
public unsafe partial struct SettingIdentifier
{
    internal SettingPath Path
    {
        get { return SettingPath.FromId((int)storage); }
        set { storage = value.Id; }
    }

    internal static SettingIdentifier* Create(SettingPath oPath)
    {
        SettingIdentifier* p = (SettingIdentifier*)NativeHandle.Allocate((ulong)sizeof(SettingIdentifier));
        p->Path = oPath;
        return p;
    }

    public static void Destroy(SettingIdentifier* p) => NativeHandle.Free(p);

    public DataModelIds.tagFeatureEnum GetLeafFeatureEnum() => (DataModelIds.tagFeatureEnum)Path.Leaf;

    public DataModelIds.tagFeatureEnum GetTopContextFeatureEnum() => (DataModelIds.tagFeatureEnum)Path.TopContext;

    public bool LeafIsInListOfValues() => Path.IsInListOfValues;

    public bool LeafIsTopLevelListOfValues() => !Path.IsInListOfValues && FeatureCatalog.IsList(FeatureCatalog.KindOf(Path.Leaf));

    public uint GetIndexOfListOfValuesItem() => (uint)Path.IndexOfListItem;

    public bool HasParentContext() => Path.HasParentContext;

    public void PushListOfValuesItemID(uint uiListOfValuesItem) => Path = Path.WithLeafIndex((int)uiListOfValuesItem);

    public new uint GetHashCode() => Path.Hash;

    public static bool operator ==(SettingIdentifier a, SettingIdentifier b) => a.storage == b.storage;

    public static bool operator !=(SettingIdentifier a, SettingIdentifier b) => a.storage != b.storage;

    public static bool operator <(SettingIdentifier a, SettingIdentifier b) => a.Path.CompareTo(b.Path) < 0;

    public static bool operator >(SettingIdentifier a, SettingIdentifier b) => a.Path.CompareTo(b.Path) > 0;
}

/// <summary>
/// Where a feature ref reads and writes: the current settings, the active defaults (the factory
/// defaults, or the overridden defaults while those are active), the supplemental defaults, or the
/// preset loaded for editing.
/// </summary>
internal enum FeatureRefSettings
{
    Current,
    ActiveDefaults,
    SupplementalDefaults,
    LoadedPreset
}

/// <summary>
/// A reference to one feature in one settings layer of a data model. The typed refs
/// (OptionFeatureRef, ...) are the same block.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct FeatureRef
{
    private long m_hRef;

    private FeatureRef* This { get { fixed (FeatureRef* p = &this) { return p; } } }

    internal sealed class Impl
    {
        public readonly DataModel Model;
        public readonly SettingPath Path;
        public readonly FeatureRefSettings Settings;
        public SettingIdentifier* Identifier;

        public Impl(DataModel oModel, SettingPath oPath, FeatureRefSettings eSettings)
        {
            Model = oModel;
            Path = oPath;
            Settings = eSettings;
            Identifier = SettingIdentifier.Create(oPath);
        }

        public SettingsLayer Layer
        {
            get
            {
                switch (Settings)
                {
                    case FeatureRefSettings.ActiveDefaults: return Model.ActiveDefaultLayer;
                    case FeatureRefSettings.SupplementalDefaults: return SettingsLayer.SupplementalDefault;
                    case FeatureRefSettings.LoadedPreset: return SettingsLayer.LoadedPreset;
                    default: return SettingsLayer.Current;
                }
            }
        }

        public FeatureDecl Decl => Model.FindDecl(Path);
    }

    internal Impl Ref => NativeHandle.Get<Impl>(This);

    internal static FeatureRef* Create(DataModel oModel, SettingPath oPath, FeatureRefSettings eSettings)
    {
        return NativeHandle.Create<FeatureRef>(new Impl(oModel, oPath, eSettings));
    }

    public static void Destroy(FeatureRef* p)
    {
        Impl oRef = NativeHandle.Get<Impl>(p);
        if (oRef != null)
        {
            SettingIdentifier.Destroy(oRef.Identifier);
        }
        NativeHandle.Free(p);
    }

    public SettingIdentifier* GetFeatureIdWithContextRef() => Ref.Identifier;

    public bool IsSpecified()
    {
        object oValue;
        return Ref.Model.TryGetValue(Ref.Layer, Ref.Path, out oValue);
    }

    public void SetToDefaultValue()
    {
        object oValue;
        Ref.Model.SetValue(Ref.Layer, Ref.Path, Ref.Model.TryGetEffectiveDefault(Ref.Path, out oValue) ? oValue : null);
    }

    public bool IsParentEffectivelySpecifiedInDefaults()
    {
        SettingPath oParent = Ref.Path.Parent;
        return oParent == null || Ref.Model.HasAnyValueUnder(Ref.Model.ActiveDefaultLayer, oParent) || Ref.Model.HasAnyValueUnder(SettingsLayer.SupplementalDefault, oParent);
    }

    public bool IsParentEffectivelySpecifiedInFactoryDefaults()
    {
        SettingPath oParent = Ref.Path.Parent;
        return oParent == null || Ref.Model.HasAnyValueUnder(SettingsLayer.FactoryDefault, oParent) || Ref.Model.HasAnyValueUnder(SettingsLayer.SupplementalDefault, oParent);
    }

    /// <summary>
    /// The value in the ref's own settings, or null when it is unspecified there; a feature of
    /// a list item that the item leaves unset falls back to its default.
    /// </summary>
    internal object GetValue()
    {
        object oValue;
        return Ref.Model.TryGetValue(Ref.Layer, Ref.Path, out oValue) || (Ref.Path.IsInListOfValues && Ref.Model.TryGetEffectiveDefault(Ref.Path, out oValue)) ? oValue : null;
    }

    internal object GetDefaultValue()
    {
        object oValue;
        return Ref.Model.TryGetEffectiveDefault(Ref.Path, out oValue) ? oValue : null;
    }

    internal object GetFactoryDefaultValue()
    {
        object oValue;
        return Ref.Model.TryGetFactoryDefault(Ref.Path, out oValue) ? oValue : null;
    }

    /// <summary>
    /// The current value of the feature at job level: the same feature outside its top context.
    /// </summary>
    internal object GetJobLevelValue()
    {
        object oValue;
        SettingPath oPath = Ref.Path;
        SettingPath oJobLevel = oPath.HasParentContext ? SettingPath.Intern(new[] { new SettingElement(oPath.Leaf, -1) }) : oPath;
        return Ref.Model.TryGetValue(SettingsLayer.Current, oJobLevel, out oValue) ? oValue : null;
    }

    /// <summary>
    /// Stores a value in the ref's settings; false when the feature does not support it.
    /// </summary>
    internal bool SetValue(object oValue) => Ref.Model.SetValue(Ref.Layer, Ref.Path, oValue);

    internal bool SetDefaultValue(object oValue) => Ref.Model.SetValue(Ref.Model.ActiveDefaultLayer, Ref.Path, oValue);

    internal uint GetNumberOfListItems() => Ref.Model.CountListItems(Ref.Layer, Ref.Path);

    internal void DeleteListItem(uint uiIndex) => Ref.Model.DeleteListItem(Ref.Layer, Ref.Path, uiIndex);

    internal void DeleteAllListItems() => Ref.Model.DeleteAllListItems(Ref.Layer, Ref.Path);
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct OptionFeatureRef
{
    private long m_hRef;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct IntegerFeatureRef
{
    private long m_hRef;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct BooleanFeatureRef
{
    private long m_hRef;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct BytesFeatureRef
{
    private long m_hRef;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct DateTimeFeatureRef
{
    private long m_hRef;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct DimensionFeatureRef
{
    private long m_hRef;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct ListOfValuesRef
{
    private long m_hRef;
}

/// <summary>
/// A transaction opened in a data model.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct Transaction
{
    private long m_hTransaction;

    private Transaction* This { get { fixed (Transaction* p = &this) { return p; } } }

    internal sealed class Impl
    {
        public readonly DataModel Model;
        public readonly TransactionLog Log;

        public Impl(DataModel oModel, TransactionLog oLog)
        {
            Model = oModel;
            Log = oLog;
        }
    }

    internal static Transaction* Open(DataModel oModel, bool fGroup)
    {
        return NativeHandle.Create<Transaction>(new Impl(oModel, oModel.OpenTransaction(fGroup)));
    }

    /// <summary>
    /// Closes the transaction, undoing its changes unless fKeepChanges; a second close does
    /// nothing.
    /// </summary>
    public void Close(bool fKeepChanges)
    {
        Impl oTransaction = NativeHandle.Get<Impl>(This);
        if (oTransaction != null)
        {
            oTransaction.Model.CloseTransaction(oTransaction.Log, fKeepChanges);
        }
    }

    public void Abort(bool fNotify) => Close(false);

    public bool IsOpen
    {
        get
        {
            Impl oTransaction = NativeHandle.Get<Impl>(This);
            return oTransaction != null && !oTransaction.Log.Closed;
        }
    }
}

/// <summary>
/// The ref a TransactionRefClr owns: a transaction that is aborted if it is destroyed while
/// still open.
/// </summary>
internal unsafe partial struct TransactionRef
{
    private TransactionRef* This { get { fixed (TransactionRef* p = &this) { return p; } } }

    internal static TransactionRef* Open(DataModel oModel, bool fGroup)
    {
        TransactionRef* p = (TransactionRef*)NativeHandle.Allocate((ulong)sizeof(TransactionRef));
        *(Transaction**)p = Transaction.Open(oModel, fGroup);
        return p;
    }

    public void Close(bool fKeepChanges)
    {
        Transaction* pTransaction = *(Transaction**)This;
        pTransaction->Close(fKeepChanges);
    }

    public static void Destroy(TransactionRef* p)
    {
        Transaction* pTransaction = *(Transaction**)p;
        if (pTransaction != null)
        {
            if (pTransaction->IsOpen)
            {
                pTransaction->Abort(true);
            }
            NativeHandle.Free(pTransaction);
            *(Transaction**)p = null;
        }
    }
}

namespace std
{
    /// <summary>
    /// A unique_ptr slot holding a native object pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct NativeHandle2
    {
        private long m_pObject;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct NativeHandle
    {
        private long m_pObject;
    }
}

/// <summary>
/// What the data model calls on an observer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct IObserver
{
    private long m_hObserver;
}

/// <summary>
/// The native observer an InteropObserverClr owns: it passes what the data model tells it on to
/// the three managed delegates, as native notification blocks.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct InteropObserver
{
    private long m_hObserver;

    internal sealed class Impl : IObserverSink
    {
        public readonly string DebugDisplayDetails;
        public readonly InteropObserverClr.ProcessNotificationBundleClrDelegate ProcessNotificationBundle;
        public readonly InteropObserverClr.ProcessEventWithFeatureNotificationClrDelegate ProcessEventWithFeatureNotification;
        public readonly InteropObserverClr.ProcessEventNotificationClrDelegate ProcessEventNotification;

        public Impl(string sDebugDisplayDetails, InteropObserverClr.ProcessNotificationBundleClrDelegate oBundle,
                    InteropObserverClr.ProcessEventWithFeatureNotificationClrDelegate oEventWithFeature,
                    InteropObserverClr.ProcessEventNotificationClrDelegate oEvent)
        {
            DebugDisplayDetails = sDebugDisplayDetails;
            ProcessNotificationBundle = oBundle;
            ProcessEventWithFeatureNotification = oEventWithFeature;
            ProcessEventNotification = oEvent;
        }

        void IObserverSink.ProcessNotificationBundle(NotificationBundleData oBundle, uint uiPriority)
        {
            NotificationBundle* pBundle = NativeHandle.Create<NotificationBundle>(oBundle);
            try
            {
                ProcessNotificationBundle(pBundle, uiPriority);
            }
            finally
            {
                NativeHandle.Free(pBundle);
            }
        }

        void IObserverSink.ProcessEventNotification(EventEnum eEvent, uint uiPriority)
        {
            EventNotification* pEvent = (EventNotification*)NativeHandle.Allocate((ulong)sizeof(EventNotification));
            pEvent->m_eEvent = (int)eEvent;
            try
            {
                ProcessEventNotification(pEvent, uiPriority);
            }
            finally
            {
                NativeHandle.Free(pEvent);
            }
        }
    }

    internal static Impl Of(IObserver* p) => NativeHandle.Get<Impl>(p);
}

/// <summary>
/// The changes delivered to one observer at once.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct NotificationBundle
{
    private long m_hBundle;

    internal static NotificationBundleData Of(NotificationBundle* p) => NativeHandle.Get<NotificationBundleData>(p);
}

/// <summary>
/// An event delivered to an event observer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct EventNotification
{
    public int m_eEvent;
}

/// <summary>
/// An event about one feature. The data model raises none of these; the observers accept them.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct EventWithFeatureNotification
{
    public int m_eEvent;
}
