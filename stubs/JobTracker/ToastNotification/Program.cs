// Stands in for the toast helper program that the job tracker (006) starts to show a Windows
// toast notification: "<notice file>", an XML file ToastNotification/toast (Headline, Line1,
// Line2, Style, and Audio and ClickHereText when set). This host has no notification area: the
// notice is kept in the host folder (VOYAGER_HOST_DIR, default VoyagerHost under the temp folder)
// as Toasts/<n>.xml, and what the user did with it is the word in the host folder's ToastAction
// file ("Activated" opens the status window, "Dismissed"); with no such file the notice times
// out. The outcome is written back into the notice file as ToastNotification/result.
using System;
using System.IO;
using System.Xml.Linq;

namespace ObrefenToastNotification
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if ((args.Length < 1) || !File.Exists(args[0]))
            {
                return 2;
            }
            XDocument notice = XDocument.Load(args[0]);
            if ((notice.Root == null) || (notice.Root.Element("toast") == null))
            {
                return 1;
            }

            string sRoot = Environment.GetEnvironmentVariable("VOYAGER_HOST_DIR");
            sRoot = String.IsNullOrEmpty(sRoot) ? Path.Combine(Path.GetTempPath(), "VoyagerHost") : sRoot;
            string sToasts = Path.Combine(sRoot, "Toasts");
            Directory.CreateDirectory(sToasts);
            notice.Save(Path.Combine(sToasts, (Directory.GetFiles(sToasts, "*.xml").Length + 1) + ".xml"));

            string sActionPath = Path.Combine(sRoot, "ToastAction");
            string sResult = File.Exists(sActionPath) ? File.ReadAllText(sActionPath).Trim() : "TimedOut";
            notice.Root.Add(new XElement("result", sResult));
            notice.Save(args[0]);
            return 0;
        }
    }
}
