/*
 * Size=72 widens the lone long field into a 72-byte native C++ type.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=72)]
[NativeCppClass()]
internal struct PrintTicketValueEnumIndex
{
    // Size=72
    private long storage;
}
