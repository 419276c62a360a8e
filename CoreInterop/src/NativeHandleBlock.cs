/*
 * Size=40 stretches the single 8-byte long field into a 40-byte native C++ type.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=40)]
[NativeCppClass()]
[UnsafeValueType()]
internal struct NativeHandleBlock
{
    // Size=40
    private long storage;
}
