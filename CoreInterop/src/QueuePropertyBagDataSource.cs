using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 272-byte block; the Size value, not the single field, sets the managed footprint.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=272)]
[NativeCppClass()]
[UnsafeValueType()]
internal partial struct QueuePropertyBagDataSource
{
    // Size=272
    private long storage;
}
