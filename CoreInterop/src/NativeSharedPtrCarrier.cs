/*
 * Pairs an 8-byte native C++ type with a nested 16-byte one, and both keep their fields hidden.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[NativeCppClass()]
internal struct NativeSharedPtrCarrier
{
    // Size=8
    private long storage;

    /// <summary>
    /// Marked as not CLS compliant, and Size=16 gives it twice the outer struct's eight bytes.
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
