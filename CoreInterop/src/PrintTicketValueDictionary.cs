using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 152-byte block; managed code never reads the field, only the native side does.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=152)]
[NativeCppClass()]
[UnsafeValueType()]
internal partial struct PrintTicketValueDictionary
{
    // Size=152
    private long storage;
}
