using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 208-byte block reserved for native code.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=208)]
[NativeCppClass()]
internal partial struct XmlConfigDataSource
{
    // Size=208
    private long storage;
}
