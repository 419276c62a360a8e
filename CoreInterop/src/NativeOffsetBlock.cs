/*
 * Keeps an 8-byte native C++ type as one opaque long field.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[NativeCppClass()]
public struct NativeOffsetBlock
{
    // Size=8
    private long storage;
}
