using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 208-byte block sized to the native type.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=208)]
[NativeCppClass()]
[UnsafeValueType()]
internal partial struct ObrefenDriverPropertyBag
{
    // Size=208
    private long storage;
}
