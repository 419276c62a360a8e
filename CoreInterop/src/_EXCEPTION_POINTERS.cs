/*
 * The 16-byte native exception-pointers type, kept as one padded long.
 */
using System.Runtime.CompilerServices;

[NativeCppClass()]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=16)]
internal struct _EXCEPTION_POINTERS
{
    // Size=16
    private long storage;
}
