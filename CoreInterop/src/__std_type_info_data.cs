/*
 * Sixteen bytes of native type-info data, one long padded out by Size.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=16)]
[NativeCppClass()]
[UnsafeValueType()]
internal struct __std_type_info_data
{
    // Size=16
    private long storage;
}
