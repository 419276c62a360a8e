/*
 * Holds a 32-byte native C++ type as four longs' worth of raw storage.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=32)]
[NativeCppClass()]
internal struct PrintTicketValueDictionaryEntry
{
    // Size=32
    private long storage;
}
