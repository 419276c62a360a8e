/*
 * An internal 8-byte native C++ type stored as one private long.
 */
using System.Runtime.CompilerServices;

[NativeCppClass()]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
internal struct NativePointerBlock
{
    // Size=8
    private long storage;
}
