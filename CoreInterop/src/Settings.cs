/*
 * A 336-byte native C++ type whose contents managed code cannot reach by field.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=336)]
[NativeCppClass()]
internal struct Settings
{
    // Size=336
    private long storage;
}
