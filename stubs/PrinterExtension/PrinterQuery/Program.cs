// Stands in for the printer-query program that AutoConfigHelper (004) runs to ask a printer for
// its configuration: "-q <printer> <output file> <address override> <community override>". It
// writes what the host folder (see PrinterExtensionHost.cs) keeps for the queue in
// Queues/<printer>/PrinterQuery.xml; the overrides are not needed for that.
using System.IO;
using Microsoft.Samples.Printing.PrinterExtension;

namespace ObrefenPrinterQuery
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if ((args.Length < 3) || (args[0] != "-q"))
            {
                return 2;
            }
            string sAnswer = Path.Combine(PrinterExtensionHost.QueueDirectory(args[1]), "PrinterQuery.xml");
            if (!File.Exists(sAnswer))
            {
                return 1;
            }
            File.Copy(sAnswer, args[2], true);
            return 0;
        }
    }
}
