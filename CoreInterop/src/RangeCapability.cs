/*
 * A 144-byte native C++ type, seen from managed code as one padded long.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=144)]
[NativeCppClass()]
internal struct RangeCapability
{
    // Size=144
    private long storage;
}
