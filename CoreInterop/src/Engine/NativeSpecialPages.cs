using System.Collections.Generic;
using CoreInterop.Engine;

/// <summary>
/// One cover, insert or exception collection of the job: where it is in the data model and what
/// is to happen to it.
/// </summary>
internal unsafe partial struct SpecialPageItem
{
    internal sealed class Impl
    {
        public SettingPath Collection;
        public int ProcessingStatus = 1;
        public SettingIdentifier* Identifier;
    }

    private SpecialPageItem* This { get { fixed (SpecialPageItem* p = &this) { return p; } } }

    internal Impl Item => NativeHandle.Get<Impl>(This);

    public int GetProcessingStatus() => Item.ProcessingStatus;

    public SettingIdentifier* GetFeatureIdWithContext()
    {
        Impl oItem = Item;
        if (oItem.Identifier == null)
        {
            oItem.Identifier = SettingIdentifier.Create(oItem.Collection);
        }
        return oItem.Identifier;
    }
}

/// <summary>
/// One line of the special pages summary: a cover, insert or exception collection with its
/// order, first page, quantity and page list text.
/// </summary>
public unsafe partial struct SpecialPageSummaryItem
{
    internal sealed class Impl
    {
        public int Order;
        public uint StartingPage;
        public uint Quantity;
        public string PagesControlString = "";
        public SpecialPageItem* Item;
    }

    internal static Impl Of(SpecialPageSummaryItem* p) => NativeHandle.Get<Impl>(p);

    /// <summary>
    /// A summary line with its special page item (a collection of the job).
    /// </summary>
    internal static SpecialPageSummaryItem* Create(int iOrder, uint uiStartingPage, uint uiQuantity, string sPages, SettingPath oCollection, int iProcessingStatus)
    {
        SpecialPageItem* pItem = NativeHandle.Create<SpecialPageItem>(new SpecialPageItem.Impl { Collection = oCollection ?? SettingPath.Empty, ProcessingStatus = iProcessingStatus });
        return NativeHandle.Create<SpecialPageSummaryItem>(new Impl { Order = iOrder, StartingPage = uiStartingPage, Quantity = uiQuantity, PagesControlString = sPages ?? "", Item = pItem });
    }

    internal static void Destroy(SpecialPageSummaryItem* p)
    {
        Impl oItem = Of(p);
        if (oItem != null && oItem.Item != null)
        {
            SpecialPageItem.Impl oPageItem = oItem.Item->Item;
            if (oPageItem != null && oPageItem.Identifier != null)
            {
                SettingIdentifier.Destroy(oPageItem.Identifier);
            }
            NativeHandle.Free(oItem.Item);
        }
        NativeHandle.Free(p);
    }
}

/// <summary>
/// The summary lines of the job's special pages, with a cursor for walking them.
/// </summary>
public unsafe partial struct SpecialPagesSummaryItemList
{
    internal sealed class Impl
    {
        public readonly List<System.IntPtr> Items = new List<System.IntPtr>();
        public int Cursor;
    }

    internal static Impl Of(SpecialPagesSummaryItemList* p) => NativeHandle.Get<Impl>(p);
}

/// <summary>
/// The summary lines the user has selected, with a cursor for walking them. The selection holds
/// its own copies of the lines, so it stays valid when the summary list it was made from is
/// disposed (the UI reloads its list on every special pages change).
/// </summary>
public unsafe partial struct SelectedSpecialPageItems
{
    internal sealed class Impl
    {
        public readonly List<System.IntPtr> Items = new List<System.IntPtr>();
        public readonly List<System.IntPtr> Originals = new List<System.IntPtr>();
        public int Cursor;

        public void Add(SpecialPageSummaryItem* pOriginal)
        {
            if (pOriginal == null || Originals.Contains((System.IntPtr)pOriginal))
            {
                return;
            }
            SpecialPageSummaryItem.Impl oOriginal = SpecialPageSummaryItem.Of(pOriginal);
            Originals.Add((System.IntPtr)pOriginal);
            Items.Add((System.IntPtr)SpecialPageSummaryItem.Create(oOriginal.Order, oOriginal.StartingPage, oOriginal.Quantity, oOriginal.PagesControlString,
                oOriginal.Item != null ? oOriginal.Item->Item.Collection : null, oOriginal.Item != null ? oOriginal.Item->Item.ProcessingStatus : 1));
        }

        public void Clear()
        {
            foreach (System.IntPtr pItem in Items)
            {
                SpecialPageSummaryItem.Destroy((SpecialPageSummaryItem*)pItem);
            }
            Items.Clear();
            Originals.Clear();
            Cursor = 0;
        }
    }

    internal static Impl Of(SelectedSpecialPageItems* p) => NativeHandle.Get<Impl>(p);
}
