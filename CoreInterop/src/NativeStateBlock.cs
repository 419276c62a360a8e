/*
 * Size=48 stretches one 8-byte long into a 48-byte native C++ type.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=48)]
[NativeCppClass()]
[UnsafeValueType()]
internal struct NativeStateBlock
{
    // Size=48
    private long storage;
}
