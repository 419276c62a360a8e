using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 32-byte block; public so other assemblies can pass it by pointer.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=32)]
[NativeCppClass()]
public partial struct SelectedSpecialPageItems
{
    // Size=32
    private long storage;
}
