using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 184-byte block sized to the native type; contents are reached only through native code.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=184)]
[NativeCppClass()]
internal partial struct SavedSettingsDataSource
{
    // Size=184
    private long storage;
}
