/*
 * The 16-byte native GUID layout, held as one int padded by Size.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=16)]
[NativeCppClass()]
[UnsafeValueType()]
internal struct _GUID
{
    // Size=16
    private int storage;
}
