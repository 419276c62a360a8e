using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 8-byte block; public for use in signatures seen by other assemblies.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[NativeCppClass()]
public partial struct SourceDataIntegratorInterfaces
{
    // Size=8
    private long storage;
}
