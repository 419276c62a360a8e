/*
 * Size=184 pads one long into a 184-byte native C++ type.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=184)]
[NativeCppClass()]
internal struct SettingsContext
{
    // Size=184
    private long storage;
}
