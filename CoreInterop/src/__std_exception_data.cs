/*
 * Sixteen bytes of native exception data, seen as one padded long field.
 */
using System.Runtime.CompilerServices;

[NativeCppClass()]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=16)]
internal struct __std_exception_data
{
    // Size=16
    private long storage;
}
