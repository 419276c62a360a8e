using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 24-byte block sized to the native type.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=24)]
[NativeCppClass()]
internal partial struct ObrefenUserPropertyBag
{
    // Size=24
    private long storage;
}
