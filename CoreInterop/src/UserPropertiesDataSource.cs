using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 144-byte block reserved for native code.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=144)]
[NativeCppClass()]
internal partial struct UserPropertiesDataSource
{
    // Size=144
    private long storage;
}
