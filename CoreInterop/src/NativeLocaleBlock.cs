/*
 * Size=36 stretches the single 4-byte int field into a 36-byte native C++ type.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=36)]
[NativeCppClass()]
[UnsafeValueType()]
internal struct NativeLocaleBlock
{
    // Size=36
    private int storage;
}
