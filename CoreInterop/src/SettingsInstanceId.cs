/*
 * A 4-byte native C++ type whose single int fills the whole size.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=4)]
[NativeCppClass()]
public struct SettingsInstanceId
{
    // Size=4
    private int storage;
}
