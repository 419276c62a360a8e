/*
 * The native type_info as 24 bytes, with one long padded out by Size.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=24)]
[NativeCppClass()]
[UnsafeValueType()]
internal struct type_info
{
    // Size=24
    private long storage;
}
