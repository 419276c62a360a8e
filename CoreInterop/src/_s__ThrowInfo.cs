/*
 * A 28-byte native throw-info type, one int padded to twenty-eight bytes.
 */
using System.Runtime.CompilerServices;

[NativeCppClass()]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=28)]
internal struct _s__ThrowInfo
{
    // Size=28
    private int storage;
}
