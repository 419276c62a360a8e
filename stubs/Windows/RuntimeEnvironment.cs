// Stand-in for the .NET Framework's runtime folder (System.Runtime.InteropServices.RuntimeEnvironment),
// where CalvaRel's NgenServices finds ngen.exe: here it is the program's own folder, which holds
// the stand-in ngen.exe (stubs/Windows/Ngen). Being in CalvaRel's namespace, it is the one that
// code there names.
using System;

namespace CalvaRel
{
    public static class RuntimeEnvironment
    {
        public static string GetRuntimeDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
