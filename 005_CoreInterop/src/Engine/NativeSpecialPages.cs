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
/// The summary lines the user has selected, with a cursor for walking them.
/// </summary>
public unsafe partial struct SelectedSpecialPageItems
{
    internal sealed class Impl
    {
        public readonly List<System.IntPtr> Items = new List<System.IntPtr>();
        public int Cursor;
    }

    internal static Impl Of(SelectedSpecialPageItems* p) => NativeHandle.Get<Impl>(p);
}
