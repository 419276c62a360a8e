/*
 * Pairs an internal 8-byte native C++ type with a nested 16-byte one.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[NativeCppClass()]
internal struct NativeSharedPtrHolder
{
    // Size=8
    private long storage;

    /// <summary>
    /// Not CLS compliant, and Size=16 pads its one long to sixteen bytes, double the outer struct.
    /// </summary>
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=16)]
    [NativeCppClass()]
    public struct SharedPtrInfoStruct
    {
        // Size=16
        private long storage;
    }
}
