using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CoreInterop.Engine;

/// <summary>
/// The native module's allocator, in managed code. Every block from New() has a hidden header;
/// a block that stands for an engine object (a data source, the data model, a feature ref, an
/// observer...) holds a GCHandle to that object in its first 8 bytes, so the wrappers keep their
/// native pointers and their casts between native types, and the engine object is reached through
/// the pointer. Value types (Dimension, Number, ...) are plain structs in such blocks.
/// </summary>
internal static unsafe class NativeHandle
{
    private const int HeaderSize = 16;
    private const long HoldsHandle = 0x48414E444C45; // "HANDLE"

    public static void* Allocate(ulong ulSize)
    {
        ulong ulTotal = Math.Max(ulSize, 8) + HeaderSize;
        byte* pbBlock = (byte*)Marshal.AllocHGlobal((IntPtr)(long)ulTotal);
        for (ulong i = 0; i < ulTotal; i++)
        {
            pbBlock[i] = 0;
        }
        return pbBlock + HeaderSize;
    }

    public static void Free(void* p)
    {
        if (p != null)
        {
            Release(p);
            Marshal.FreeHGlobal((IntPtr)((byte*)p - HeaderSize));
        }
    }

    /// <summary>
    /// A new block of T's size that stands for oTarget.
    /// </summary>
    public static T* Create<T>(object oTarget) where T : unmanaged
    {
        T* p = (T*)Allocate((ulong)sizeof(T));
        Attach(p, oTarget);
        return p;
    }

    public static void Attach(void* p, object oTarget)
    {
        *(IntPtr*)p = GCHandle.ToIntPtr(GCHandle.Alloc(oTarget));
        *(long*)((byte*)p - HeaderSize) = HoldsHandle;
    }

    /// <summary>
    /// The engine object a block stands for, or null (null block, released block, or an object of
    /// another type).
    /// </summary>
    public static T Get<T>(void* p) where T : class
    {
        if (p == null || *(long*)((byte*)p - HeaderSize) != HoldsHandle)
        {
            return null;
        }
        return GCHandle.FromIntPtr(*(IntPtr*)p).Target as T;
    }

    /// <summary>
    /// Lets the engine object go; the block itself stays until it is freed.
    /// </summary>
    public static void Release(void* p)
    {
        if (p != null && *(long*)((byte*)p - HeaderSize) == HoldsHandle)
        {
            GCHandle.FromIntPtr(*(IntPtr*)p).Free();
            *(IntPtr*)p = IntPtr.Zero;
            *(long*)((byte*)p - HeaderSize) = 0;
        }
    }

    /// <summary>
    /// A data source's pre-destruct tasks, then the release of its engine object.
    /// </summary>
    public static void DestroyDataSource(void* p)
    {
        EngineDataSource oSource = Get<EngineDataSource>(p);
        if (oSource != null)
        {
            oSource.PerformPreDestructTasks();
        }
        Release(p);
    }
}

/// <summary>
/// Null-terminated UTF-16 copies of strings in native memory. Names of features and values are
/// interned and live as long as the process; other strings are allocated per use and freed by their
/// owner.
/// </summary>
internal static unsafe class NativeStrings
{
    private static readonly Dictionary<string, IntPtr> s_Interned = new Dictionary<string, IntPtr>();

    public static char* Intern(string s)
    {
        lock (s_Interned)
        {
            IntPtr p;
            if (!s_Interned.TryGetValue(s ?? "", out p))
            {
                p = Marshal.StringToHGlobalUni(s ?? "");
                s_Interned.Add(s ?? "", p);
            }
            return (char*)p;
        }
    }

    public static bool IsInterned(char* p)
    {
        lock (s_Interned)
        {
            return s_Interned.ContainsValue((IntPtr)p);
        }
    }

    public static char* Allocate(string s)
    {
        return (char*)Marshal.StringToHGlobalUni(s ?? "");
    }

    public static void Free(char* p)
    {
        if (p != null && (long)p != Module1._epPchNil)
        {
            Marshal.FreeHGlobal((IntPtr)p);
        }
    }
}

/// <summary>
/// The native module's entry points for allocation and for the destructors of the data sources and
/// interop objects.
/// </summary>
internal static unsafe class NativeModule
{
    public static void* New(ulong ulSize) => NativeHandle.Allocate(ulSize);

    public static void Delete(void* p) => NativeHandle.Free(p);

    public static void Delete(void* p, ulong ulSize) => NativeHandle.Free(p);

    public static void delete(void* p, ulong ulSize) => NativeHandle.Free(p);

    public static void DestructApplicationContextDataSource(ApplicationContextDataSource* p) => NativeHandle.DestroyDataSource(p);

    public static void DestroyDriverPropertyBagDataSource(DriverPropertyBagDataSource* p) => NativeHandle.DestroyDataSource(p);

    public static void DestroyObrefenDriverPropertyBag(ObrefenDriverPropertyBag* p) => NativeHandle.Release(p);

    public static void DestroyInteropDataSource(InteropDataSource* p) => NativeHandle.DestroyDataSource(p);

    public static void DestructInteropPrintTicketAccess(InteropPrintTicketAccess* p) => NativeHandle.Release(p);

    public static void DestructPrintTicketDataSource(PrintTicketDataSource* p) => NativeHandle.DestroyDataSource(p);
}

/// <summary>
/// The same allocator under the names xpmftypes.cs uses, with the XML configuration and queue
/// property bag objects.
/// </summary>
internal static unsafe class NativeMethods
{
    public static void* New(ulong ulSize) => NativeHandle.Allocate(ulSize);

    public static void Delete(void* p) => NativeHandle.Free(p);

    public static void Delete(void* p, ulong ulSize) => NativeHandle.Free(p);

    public static XmlConfigDataSource* ConstructXmlConfigDataSource(XmlConfigDataSource* p, DataModelIds.DataModelModeEnum eMode, ApplicationContext.ExplorerContext eContext, IQueuePropertyBagAccess* piQueuePropertyBagAccess)
    {
        NativeHandle.Attach(p, new XmlConfigDataSource.Impl(eMode, eContext, NativeHandle.Get<InteropQueuePropertyBagAccess.Impl>(piQueuePropertyBagAccess)));
        return p;
    }

    public static void DestroyXmlConfigDataSource(XmlConfigDataSource* p) => NativeHandle.DestroyDataSource(p);

    public static void DestroyInteropQueuePropertyBagAccess(InteropQueuePropertyBagAccess* p) => NativeHandle.Release(p);

    public static void DestroyAttributeBytesRawList(AttributeBytesRawList* p) => NativeHandle.Release(p);

    public static void CopyNativeSequence(std.NativeSequence* pDestination, std.NativeSequence* pSource)
    {
        *pDestination = *pSource;
    }

    public static void DestroyNativeSequence(std.NativeSequence* p)
    {
    }
}

/// <summary>
/// The C++/CLI module class: the entry points the wrappers call under their short native names.
/// The start-up and allocator code of the first Module1.cs is not needed here (see README).
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// The empty string a moved-from CXString points at.
    /// </summary>
    public static long _epPchNil = (long)Marshal.StringToHGlobalUni("");

    public static unsafe void delete(void* p, ulong ulSize) => NativeHandle.Free(p);

    // FeatureId
    public static unsafe DataModelIds.tagFeatureEnum aoz(FeatureId* p) => (DataModelIds.tagFeatureEnum)p->m_eFeature;

    public static unsafe CXString* apa(FeatureId* p) => CXString.Temporary(CoreInterop.FeatureIdClr.GetCpssStringFromFeatureEnum((ObbeNo.DataModelIdsClr.FeatureEnum)p->m_eFeature));

    public static unsafe void apb(FeatureId* p)
    {
    }

    public static unsafe void ape(FeatureId* p) => NativeHandle.Free(p);

    public static unsafe uint apg(FeatureId* p) => (uint)p->m_eFeature;

    // CXString
    public static unsafe void apd(CXString* p) => CXString.ReleaseText(p);

    // TransactionRef
    public static unsafe void axt(TransactionRef* p) => TransactionRef.Destroy(p);

    public static unsafe void ayu(TransactionRef* p, bool fKeepChanges) => p->Close(fKeepChanges);

    // DataModelInstance
    public static unsafe void bci(DataModelInstance* p) => p->ReadyToUse();

    public static unsafe DataModelManager* bcj(DataModelInstance* p) => p->GetDataModelManager();

    public static unsafe void bck(DataModelInstance* p) => p->Instantiate();

    public static unsafe void bcl(DataModelInstance* p, DataSource* pSource) => p->AddDataSource(pSource);

    public static unsafe void bcm(DataModelInstance* p) => p->Destroy();

    // SpecialPageItem
    public static unsafe int bjd(SpecialPageItem* p) => p->GetProcessingStatus();

    public static unsafe SettingIdentifier* bjg(SpecialPageItem* p) => p->GetFeatureIdWithContext();

    // ListOfValuesRef
    public static unsafe uint GetNumberOfListOfValuesItems(ListOfValuesRef* p) => ((FeatureRef*)p)->GetNumberOfListItems();

    public static unsafe void DeleteListOfValuesItem(ListOfValuesRef* p, uint uiIndex) => ((FeatureRef*)p)->DeleteListItem(uiIndex);

    public static unsafe void DeleteAllListOfValuesItems(ListOfValuesRef* p) => ((FeatureRef*)p)->DeleteAllListItems();

    // Data sources and property bags
    public static unsafe void DestroyCbrThreadedBidiDataSource(CbrThreadedBidiDataSource* p) => NativeHandle.DestroyDataSource(p);

    public static unsafe void DestroyDeviceCapabilityDataSource(DeviceCapabilityDataSource* p) => NativeHandle.DestroyDataSource(p);

    public static unsafe void DestroyDriverPropertyBag(ObrefenDriverPropertyBag* p) => NativeHandle.Release(p);

    public static unsafe void DestroyInteropPrinterPropertyBagAccess(InteropPrinterPropertyBagAccess* p) => NativeHandle.Release(p);
}

/// <summary>
/// Memory entry points of the C++/CLI value wrappers.
/// </summary>
internal static unsafe class xrCoreInteropClrCLRMemory
{
    public static void Delete(void* p, ulong ulSize) => NativeHandle.Free(p);
}
