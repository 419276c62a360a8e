/*
 * Declares an 8-byte sequentially laid out struct flagged as a native C++ type.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _ldiv_t
{
    /// <summary>
    /// Only four bytes are named; Size = 8 reserves the rest.
    /// </summary>
    private int value;
}
