/*
 * An 8-byte native C++ type whose contents sit in one long.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[NativeCppClass()]
public struct NativeRefBlock
{
    // Size=8
    private long storage;
}
