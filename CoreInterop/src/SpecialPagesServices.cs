/*
 * A 72-byte native C++ type held as one long padded out by Size.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=72)]
[NativeCppClass()]
internal struct SpecialPagesServices
{
    // Size=72
    private long storage;
}
