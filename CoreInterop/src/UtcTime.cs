using System.Runtime.CompilerServices;

/// <summary>
/// 44 bytes with int storage, so alignment is 4; 44 is not a multiple of 8.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=44)]
[NativeCppClass()]
[UnsafeValueType()]
public partial struct UtcTime
{
    // Size=44
    private int storage;
}
