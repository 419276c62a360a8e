using System;
using System.IO;
using Xunit;

namespace Tests.Utilities
{
    // Tests that use the printer host stand-in share one host folder setting, so they run one at
    // a time.
    [CollectionDefinition("Printer host")]
    public class PrinterHostCollection
    {
    }

    // A fresh copy of Data/Host, named to the printer host stand-in by VOYAGER_HOST_DIR.
    public sealed class PrinterHostFolder : IDisposable
    {
        public PrinterHostFolder()
        {
            Root = Path.Combine(Path.GetTempPath(), "VoyagerHostTest-" + Guid.NewGuid().ToString("N"));
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Utilities", "Data", "Host");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(Root, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            Environment.SetEnvironmentVariable("VOYAGER_HOST_DIR", Root);
        }

        public string Root { get; private set; }

        public string QueueFile(string queue, params string[] path)
        {
            return Path.Combine(Root, "Queues", queue, Path.Combine(path));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("VOYAGER_HOST_DIR", null);
            Directory.Delete(Root, true);
        }
    }
}
