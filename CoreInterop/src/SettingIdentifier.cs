using System.Runtime.CompilerServices;

/// <summary>
/// Opaque 40-byte block; public so it can cross assembly boundaries by pointer.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=40)]
[NativeCppClass()]
public partial struct SettingIdentifier
{
    // Size=40
    private long storage;
}
