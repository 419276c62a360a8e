using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 8-byte block; the size must track the native type.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[NativeCppClass()]
public partial struct SpecialPageSummaryItem
{
    // Size=8
    private long storage;
}
