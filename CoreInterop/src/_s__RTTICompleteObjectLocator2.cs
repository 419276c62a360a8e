/*
 * A 36-byte native RTTI complete object locator, held as one widened int.
 */
using System.Runtime.CompilerServices;

[NativeCppClass()]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=36)]
internal struct _s__RTTICompleteObjectLocator2
{
    // Size=36
    private int storage;
}
