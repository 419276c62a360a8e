using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 88-byte block sized to the native type.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=88)]
[NativeCppClass()]
internal partial struct StringFeatureRef
{
    // Size=88
    private long storage;
}
