using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 160-byte block sized to the native type.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=160)]
[NativeCppClass()]
[UnsafeValueType()]
internal partial struct VoyagerEncryption
{
    // Size=160
    private long storage;
}
