/*
 * A 20-byte native RTTI class hierarchy descriptor, with one int widened by Size.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=20)]
[NativeCppClass()]
internal struct _s__RTTIClassHierarchyDescriptor
{
    // Size=20
    private int storage;
}
