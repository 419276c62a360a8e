/*
 * An internal 8-byte native C++ type held as a single long field.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[NativeCppClass()]
internal struct NativeIndexBlock
{
    // Size=8
    private long storage;
}
