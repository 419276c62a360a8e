using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CoreInterop.Engine;

/// <summary>
/// The process-wide execution-context facility: a dictionary of context information entries
/// (keyed by ExecutionContextEnum values) and, per thread, the stack of contexts entered. An
/// ExecutionContextLifetime block is one entered context; it leaves the context when destroyed.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public unsafe struct ExecutionContextLifetime
{
    public int m_eContext;

    private static readonly object s_oLock = new object();
    private static readonly Dictionary<int, string> s_Entries = new Dictionary<int, string>();
    [ThreadStatic]
    private static List<int> t_Stack;

    private static List<int> Stack => t_Stack ?? (t_Stack = new List<int>());

    /// <summary>
    /// Enters a context on this thread and records its information.
    /// </summary>
    internal static void Push(int eContext, string sInformation)
    {
        Stack.Add(eContext);
        lock (s_oLock)
        {
            s_Entries[eContext] = sInformation ?? "";
        }
    }

    /// <summary>
    /// Leaves the innermost entry of eContext on this thread and drops its information.
    /// </summary>
    internal static void Pop(int eContext)
    {
        int iIndex = Stack.LastIndexOf(eContext);
        if (iIndex >= 0)
        {
            Stack.RemoveAt(iIndex);
        }
        if (!Stack.Contains(eContext))
        {
            lock (s_oLock)
            {
                s_Entries.Remove(eContext);
            }
        }
    }

    internal static int MostRecent => Stack.Count > 0 ? Stack[Stack.Count - 1] : 0;

    internal static bool Exists(int eContext)
    {
        lock (s_oLock)
        {
            return s_Entries.ContainsKey(eContext);
        }
    }

    internal static void Remove(int eContext)
    {
        lock (s_oLock)
        {
            s_Entries.Remove(eContext);
        }
    }

    internal static void RemoveAll()
    {
        lock (s_oLock)
        {
            s_Entries.Clear();
        }
    }
}

/// <summary>
/// The dictionary the execution-context calls name; there is one per process.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct ExecutionContextDictionary
{
    private long m_hDictionary;
}

internal static unsafe class xrCoreInteropClrCLRExecutionContextLifetime
{
    private static readonly ExecutionContextDictionary* s_pDictionary = (ExecutionContextDictionary*)NativeHandle.Allocate((ulong)sizeof(ExecutionContextDictionary));

    public static ExecutionContextDictionary* GetExecutionContextDictionary() => s_pDictionary;

    public static int GetMostRecentContext(ExecutionContextDictionary* p) => ExecutionContextLifetime.MostRecent;

    public static bool DoesContextInformationDictionaryEntryExist(ExecutionContextDictionary* p, int eContext) => ExecutionContextLifetime.Exists(eContext);

    public static void RemoveContextInformationDictionaryEntry(ExecutionContextDictionary* p, int eContext) => ExecutionContextLifetime.Remove(eContext);

    public static void RemoveAllContextInformationDictionaryEntries(ExecutionContextDictionary* p) => ExecutionContextLifetime.RemoveAll();

    public static void Destructor(ExecutionContextLifetime* p) => ExecutionContextLifetime.Pop(p->m_eContext);
}

/// <summary>
/// Test automation support: a test framework that drives the driver UI asks the native module to
/// record performance data. No such framework is attached to this build, so automation is never
/// enabled and nothing is recorded.
/// </summary>
internal static class xrCoreInteropClrCLRTestAutomationSupport
{
    public static bool RecordPerformanceDataWhenDriverUiRequestedIfAutomationEnabled() => false;

    public static bool RecordPrinterBuildTypeAndPerformanceDataWhenDriverUiOpenedIfAutomationEnabled(IntPtr hWindow, string sQueueName, string sApplication) => false;
}

/// <summary>
/// The settings encryption engine. VoyagerEncryptionClr exposes only its self-test and nothing in
/// the programs creates one, so the engine itself is not part of this build: the self-test reports
/// failure.
/// </summary>
internal static unsafe class xrCoreInteropClrCLRVoyagerEncryption
{
    public static void Destructor(VoyagerEncryption* p)
    {
    }

    public static bool SelfTest(VoyagerEncryption* p) => false;
}

/// <summary>
/// Entry points the print-ticket import of the data model manager goes through.
/// </summary>
internal static unsafe class JavaInterop
{
    public static void JavaInterop__ImportPrintTicketIntoCurrentSettingsAfterDataModelInit(DataModelManager* poDataModelManager, IPrintTicketAccess* piPrintTicketAccess, PrintTicketDataSource* poPrintTicketDataSource)
    {
        DataModel oModel = DataModelManager.ModelOf(poDataModelManager);
        InteropPrintTicketAccess.Impl oAccess = NativeHandle.Get<InteropPrintTicketAccess.Impl>(piPrintTicketAccess);
        if (oModel == null || oAccess == null || oAccess.PrintTicket == null)
        {
            return;
        }
        TransactionLog oTransaction = oModel.OpenTransaction(false);
        try
        {
            PrintTicketSource.Import(oModel, oAccess.PrintTicket);
            oModel.CloseTransaction(oTransaction, true);
        }
        catch
        {
            oModel.CloseTransaction(oTransaction, false);
            throw;
        }
    }
}
