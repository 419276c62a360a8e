/*
 * Holds an 8-byte native C++ type as a single private long field.
 */
using System.Runtime.CompilerServices;

[NativeCppClass()]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
public struct NativeFlagBlock
{
    // Size=8
    private long storage;
}
