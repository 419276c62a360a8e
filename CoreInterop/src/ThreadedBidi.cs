/*
 * Size=280 pads a lone long into a 280-byte native C++ type.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=280)]
[NativeCppClass()]
internal struct ThreadedBidi
{
    // Size=280
    private long storage;
}
