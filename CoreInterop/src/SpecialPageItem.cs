using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 64-byte block sized to the native type.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=64)]
[NativeCppClass()]
internal partial struct SpecialPageItem
{
    // Size=64
    private long storage;
}
