/*
 * An 8-byte native C++ type kept as a single int padded to Size=8.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[NativeCppClass()]
internal struct RangeOfInteger
{
    // Size=8
    private int storage;
}
