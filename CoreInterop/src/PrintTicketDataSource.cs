using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 480-byte block matching the native object's size; the field only reserves space, so the
/// size must track the native layout.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=480)]
[NativeCppClass()]
[UnsafeValueType()]
public partial struct PrintTicketDataSource
{
    // Size=480
    private long storage;
}
