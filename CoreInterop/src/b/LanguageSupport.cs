/*
 * Declares in namespace b an 8-byte native C++ type, LanguageSupport, held as one long.
 */
namespace b
{
    using System.Runtime.CompilerServices;

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
    [NativeCppClass()]
    internal struct LanguageSupport
    {
        // Size=8
        private long storage;
    }
}
