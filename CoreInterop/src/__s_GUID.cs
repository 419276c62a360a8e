/*
 * A second 16-byte GUID-shaped native type, also one int padded to sixteen bytes.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=16)]
[NativeCppClass()]
[UnsafeValueType()]
internal struct __s_GUID
{
    // Size=16
    private int storage;
}
