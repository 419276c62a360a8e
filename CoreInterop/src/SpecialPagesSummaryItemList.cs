using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 32-byte block; public so callers can pass it by pointer.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=32)]
[NativeCppClass()]
public partial struct SpecialPagesSummaryItemList
{
    // Size=32
    private long storage;
}
