/*
 * An 8-byte native C++ type reduced to one private long.
 */
using System.Runtime.CompilerServices;

[NativeCppClass()]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
public struct NativeValueBlock
{
    // Size=8
    private long storage;
}
