/*
 * A 368-byte native C++ type, where Size supplies the 360 bytes beyond its one long.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=368)]
[NativeCppClass()]
[UnsafeValueType()]
internal struct UtilitiesDllPerThreadStorage
{
    // Size=368
    private long storage;
}
