// Stand-in for the .NET Framework's native image generator, ngen.exe, which Mono lacks: each
// request ("install <assembly>", "uninstall <assembly>") is appended as one line to Ngen.txt in
// the host folder (environment variable VOYAGER_HOST_DIR). No native image is made.
using System;
using System.IO;

namespace Ngen
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2 || (args[0] != "install" && args[0] != "uninstall"))
            {
                Console.Error.WriteLine("Usage: ngen install|uninstall <assembly>");
                return 1;
            }
            // Several requests can run at once: the file is shared, and each line is appended whole.
            using (StreamWriter writer = new StreamWriter(new FileStream(Path.Combine(Environment.GetEnvironmentVariable("VOYAGER_HOST_DIR") ?? "", "Ngen.txt"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite)))
            {
                writer.Write(args[0] + " " + args[1] + Environment.NewLine);
            }
            return 0;
        }
    }
}
