// Stand-in for the .NET Framework's native image generator, ngen.exe, which Mono lacks: each
// request ("install <assembly>", "uninstall <assembly>") is appended as one line to Ngen.txt in
// the host folder (environment variable VOYAGER_HOST_DIR). No native image is made.
using System;
using System.IO;
using System.Threading;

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
            // Several requests can run at once: each appends its line while it holds the lock file.
            string sRequests = Path.Combine(Environment.GetEnvironmentVariable("VOYAGER_HOST_DIR") ?? "", "Ngen.txt");
            for (int iTry = 0; ; ++iTry)
            {
                try
                {
                    using (new FileStream(sRequests + ".lock", FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
                    {
                        File.AppendAllText(sRequests, args[0] + " " + args[1] + Environment.NewLine);
                    }
                    break;
                }
                catch (IOException) when (iTry < 500)
                {
                    Thread.Sleep(10);
                }
            }
            return 0;
        }
    }
}
