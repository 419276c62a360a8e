/*
 * Builds a temporary folder tree that the CalvaRel.exe process treats as its whole machine, then
 * runs the program against it and reads back what it changed. The constructor lays down the driver
 * files, two queues with their port registry keys, the configuration, and the program-data and
 * home folders; the Add and Set methods add more state under the same Root before Run. Run points
 * the child process at Root through environment variables, so its file and registry writes land
 * inside the tree. Log, QueueText, HostText, QueuesSnapshot and RegistryBytes then read those
 * writes back, and Dispose removes the tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Tests.CalvaRel
{
    // The machine CalvaRel.exe runs on, in a temporary folder: the print host stand-in's queues Sales
    // and Office (driver "Obrefen Model X", Standard TCP/IP ports), the configuration file, the program
    // data folder and Mono's registry. Run starts the program as its users start it, with this
    // folder as its settings.
    public sealed class CalvaRelHost : IDisposable
    {
        /// <summary>
        /// Written into every queue's DriverName file and used as the driver's folder name under
        /// Drivers, so a queue and its driver data match by this one name.
        /// </summary>
        private const string DriverName = "Obrefen Model X";
        /// <summary>
        /// Relative to Root; Run sets ProgramData to Root/ProgramData, so this is where the program
        /// keeps its own data, AutoConfig.log and the BiDi event files.
        /// </summary>
        private const string PackageFolder = "ProgramData/Obrefen/PrinterDriver/V6.0/ObrefenPrinterConfiguration/ObrefenPrinterDriverV4";
        /// <summary>
        /// A ticket that picks Color for PageOutputColor; it is each queue's default ticket and the
        /// ticket packed into the connection's DevMode.
        /// </summary>
        public const string ColorTicket = "<psf:PrintTicket xmlns:psf=\"http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework\" xmlns:psk=\"http://schemas.microsoft.com/windows/2003/08/printing/printschemakeywords\" version=\"1\"><psf:Feature name=\"psk:PageOutputColor\"><psf:Option name=\"psk:Color\" /></psf:Feature></psf:PrintTicket>";
        // A connection to \\Server\Shared.
        public const string Connection = ",,Server,Shared";

        /// <summary>
        /// configurationFile names a file in the test Data folder; SetConfiguration copies it into
        /// Config.
        /// </summary>
        public CalvaRelHost(string configurationFile = "CommonConfiguration.xml")
        {
            // The "N" format gives 32 hex digits without hyphens, so each host gets its own folder
            // and hosts never share state.
            Root = Path.Combine(Path.GetTempPath(), "CalvaRelTest-" + Guid.NewGuid().ToString("N"));
            Write("Drivers/" + DriverName + "/PrinterDriverID", "{6D1A7B2C-0000-4000-8000-000000000001}");
            Write("Drivers/" + DriverName + "/ProductData.xml", "<ProductData><capabilities><CBRLevel>3.0</CBRLevel></capabilities></ProductData>");
            AddQueue("Sales", "10.0.0.1");
            AddQueue("Office", "10.0.0.2");
            SetConfiguration(configurationFile);
            // The repository path points at Root/Config, the folder SetConfiguration writes to, so
            // the program finds its configuration inside the tree.
            SetRegistryValues(@"LocalMachine\SOFTWARE\Obrefen\PrinterDriver\V5.0\Configuration", "RepositoryUNCPath", Path.Combine(Root, "Config"));
            // Created up front, so ChangeEvents exists even when no AddBiDiResponse call writes
            // into it.
            Directory.CreateDirectory(Path.Combine(Root, PackageFolder, "ChangeEvents"));
            // Run sets HOME to this folder, and CurrentUser registry keys live under it (see
            // RegistryFolder), so it must exist before a CurrentUser value is set.
            Directory.CreateDirectory(Path.Combine(Root, "Home"));
        }

        public string Root { get; private set; }

        /// <summary>
        /// File.ReadAllText throws if the program has not written the log yet, unlike HostText,
        /// which returns "".
        /// </summary>
        public string Log
        {
            get { return File.ReadAllText(Path.Combine(Root, PackageFolder, "AutoConfig.log")); }
        }

        // What the BiDi query wrote for the queue after an event (ChangeEvents, RefreshEvents).
        public void AddBiDiResponse(string events, string queue, string installedPaperTrays)
        {
            // Every QUEUE and TRAYS in the template is replaced. For example, ("ChangeEvents",
            // "Sales", "3-trays") writes PackageFolder/ChangeEvents/Sales.xml.
            Write(PackageFolder + "/" + events + "/" + queue + ".xml", File.ReadAllText(DataFile("BiDiResponse.xml")).Replace("QUEUE", queue).Replace("TRAYS", installedPaperTrays));
        }

        // The server queue \\Server\Shared with the configuration its server stored (Color
        // Monochrome), and its connection with a color default for the user of this registry key.
        public void AddConnection(string userKey)
        {
            // Each backslash of \\Server\Shared is written as %5C, so the whole queue name stays
            // one folder name.
            string queue = "Queues/%5C%5CServer%5CShared/";
            Write(queue + "DriverName", DriverName);
            Write(queue + "PrintCapabilities.xml", File.ReadAllText(DataFile("PrintCapabilities.xml")));
            Write(queue + "PrinterData/PrinterExtensionReason", "EC8F261F-267C-469F-B5D6-3933023C29CC");
            string configuration = "<ConfigurationPolicy><ModelName>Obrefen Model X</ModelName><Feature Name=\"Color\"><Setting Name=\"Monochrome\" Behavior=\"EnforcedSetting\" /></Feature></ConfigurationPolicy>";
            // The policy goes in as CDATA, so it is stored as text inside the queue-properties
            // element rather than as child elements.
            Write(queue + "QueueProperties/ObrefenQueueProperties", new XElement("ObrefenQueueProperties", new XElement("ObrefenQueuePrePostConfiguration", new XCData(configuration))).ToString());
            // The byte array makes SetRegistryValues store the value as a bytearray. The whole
            // values.xml of that key is rewritten, so this key holds only DevMode.
            SetRegistryValues(userKey + @"\Printers\Connections\" + Connection, "DevMode", DevMode(ColorTicket));
        }

        public void SetConfiguration(string configurationFile)
        {
            // Overwrites the file, so a later call replaces the constructor's configuration.
            Write("Config/CommonConfiguration.xml", File.ReadAllText(DataFile(configurationFile)));
        }

        public void AddSession(string sid, string user)
        {
            // Rewrites Sessions.xml with one session each call. sid and user go into the XML as
            // they are, so they must not need XML escaping.
            Write("Sessions.xml", "<Sessions><Session Sid=\"" + sid + "\" Domain=\"HOST\" User=\"" + user + "\" /></Sessions>");
        }

        public string QueueText(string queue, params string[] path)
        {
            // The path parts are joined under the queue folder; for example, QueueText("Sales",
            // "PrinterData", "InstallableOptions").
            return File.ReadAllText(Path.Combine(Root, "Queues", queue, Path.Combine(path)));
        }

        public string DefaultTicket(string queue)
        {
            // Until the program changes it, this returns the ColorTicket written by AddQueue.
            return QueueText(queue, "PrintTicket.xml");
        }

        public string HostText(string file)
        {
            string path = Path.Combine(Root, file);
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        // Every file of the print host's queues (or of another folder of the host), with its bytes.
        public string QueuesSnapshot(string folder = "Queues")
        {
            string queues = Path.Combine(Root, folder);
            // Ordinal ordering makes the text independent of the file system's listing order, and
            // Base64 bytes let binary files compare exactly. The paths include Root, so two
            // snapshots compare only within one host.
            return String.Join("\n", Directory.GetFiles(queues, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => f + "=" + Convert.ToBase64String(File.ReadAllBytes(f))));
        }

        public int Run(params string[] args)
        {
            // From the test's output folder, goes up three levels into EvvoNor/bin/<same
            // configuration folder>. For example, X/Tests/bin/Debug/ gives
            // X/EvvoNor/bin/Debug/CalvaRel.exe; TrimEnd drops the trailing separator so
            // GetFileName returns "Debug" rather than "".
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "EvvoNor", "bin", Path.GetFileName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')), "CalvaRel.exe");
            // The Mono.Runtime type resolves only when running on Mono.
            bool mono = Type.GetType("Mono.Runtime") != null;
            // On Mono the current process's executable, the runtime, is started with the quoted
            // exe path as its first argument; elsewhere the exe starts directly. The args are
            // joined with spaces and not quoted, so an argument with a space becomes two
            // arguments.
            ProcessStartInfo start = new ProcessStartInfo(mono ? Process.GetCurrentProcess().MainModule.FileName : exe, (mono ? "\"" + exe + "\" " : "") + String.Join(" ", args));
            // EnvironmentVariables takes effect only when UseShellExecute is false.
            start.UseShellExecute = false;
            start.EnvironmentVariables["VOYAGER_HOST_DIR"] = Root;
            start.EnvironmentVariables["ProgramData"] = Path.Combine(Root, "ProgramData");
            // Mono keeps machine hives under this folder; RegistryFolder writes there.
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Root, "Registry");
            start.EnvironmentVariables["HOME"] = Path.Combine(Root, "Home");
            // Makes Mono resolve Windows-style paths, with backslashes and any letter case, on a
            // case-sensitive file system.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                // Waits with no timeout, so a program that never exits blocks the test.
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        // A value as Mono's registry keeps it: one folder a key (in lower case), its values in
        // values.xml. Keys are "LocalMachine\...", "Users\<sid>\..." or "CurrentUser\...".
        public void SetRegistryValues(string key, params object[] namesAndValues)
        {
            XElement values = new XElement("values");
            // The arguments come in pairs, name then value; for example, ("HostName", h,
            // "IPAddress", a) gives two value elements. An odd count throws at i + 1.
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                byte[] bytes = namesAndValues[i + 1] as byte[];
                values.Add(new XElement("value", new XAttribute("name", namesAndValues[i]), new XAttribute("type", bytes != null ? "bytearray" : "string"),
                    bytes != null ? Convert.ToBase64String(bytes) : namesAndValues[i + 1]));
            }
            string folder = RegistryFolder(key);
            Directory.CreateDirectory(folder);
            // Save replaces the key's values.xml, so a second call for the same key drops the
            // first call's values.
            values.Save(Path.Combine(folder, "values.xml"));
        }

        public byte[] RegistryBytes(string key, string name)
        {
            // First throws if the name is missing; the value is read as Base64, so it must have
            // been stored as a byte array.
            XElement value = XElement.Load(Path.Combine(RegistryFolder(key), "values.xml")).Elements("value").First(v => (string)v.Attribute("name") == name);
            return Convert.FromBase64String(value.Value);
        }

        // A DEVMODE as the DEVMODE stand-in makes it: 220 bytes, then 16384 of driver data that
        // hold the print ticket.
        public static byte[] DevMode(string ticket)
        {
            // 220 header bytes plus 16384 driver bytes, 16604 in all; the bytes not written stay
            // zero.
            byte[] devMode = new byte[220 + 16384];
            // Offsets 68 and 70 are dmSize and dmDriverExtra in the wide DEVMODE layout, written
            // in the machine's byte order.
            BitConverter.GetBytes((ushort)220).CopyTo(devMode, 68);
            BitConverter.GetBytes((ushort)16384).CopyTo(devMode, 70);
            // A ticket longer than 16384 UTF-8 bytes makes CopyTo throw.
            Encoding.UTF8.GetBytes(ticket).CopyTo(devMode, 220);
            return devMode;
        }

        public static string TicketOf(byte[] devMode)
        {
            // Decodes everything after the 220-byte header, without reading dmDriverExtra, and
            // trims the zero padding.
            return Encoding.UTF8.GetString(devMode, 220, devMode.Length - 220).TrimEnd('\0');
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }

        private void AddQueue(string queue, string ipAddress)
        {
            Write("Queues/" + queue + "/DriverName", DriverName);
            // The first line is the port name IP_<address>, the same name as the port's registry
            // key below.
            Write("Queues/" + queue + "/Port", "IP_" + ipAddress + "\nStandard TCP/IP Port\nStandard TCP/IP Port\nRAW\n");
            Write("Queues/" + queue + "/PrintTicket.xml", ColorTicket);
            Write("Queues/" + queue + "/PrintCapabilities.xml", File.ReadAllText(DataFile("PrintCapabilities.xml")));
            // Every queue starts with 2-trays installed.
            Write("Queues/" + queue + "/PrinterData/InstallableOptions", "<InstallableOptions><installable-input-paper-trays-actual>2-trays</installable-input-paper-trays-actual></InstallableOptions>");
            string deviceSettings = "<ObrefenDeviceSettings cpss-version=\"2.07\"><xdrv-job-accounting-user-id syntax=\"text\">old</xdrv-job-accounting-user-id></ObrefenDeviceSettings>";
            Write("Queues/" + queue + "/QueueProperties/ObrefenQueueProperties", new XElement("ObrefenQueueProperties", new XElement("ObrefenDeviceSettings", new XCData(deviceSettings))).ToString());
            SetRegistryValues(@"LocalMachine\SYSTEM\CurrentControlSet\Control\Print\Monitors\Standard TCP/IP Port\Ports\IP_" + ipAddress,
                "HostName", queue + ".example.test", "IPAddress", ipAddress, "SNMP Community", "public");
        }

        private string RegistryFolder(string key)
        {
            string[] names = key.Split('\\');
            // CurrentUser goes under Home/.mono/registry, the hive Mono finds through HOME; other
            // hives go under Root/Registry. For example, LocalMachine\SOFTWARE\Key gives
            // Registry/LocalMachine/software/key, with subkeys lowercased and the hive name kept
            // as given.
            string hive = names[0] == "CurrentUser" ? Path.Combine(Root, "Home", ".mono", "registry", "CurrentUser") : Path.Combine(Root, "Registry", names[0]);
            return Path.Combine(new[] { hive }.Concat(names.Skip(1).Select(n => n.ToLowerInvariant())).ToArray());
        }

        private void Write(string file, string text)
        {
            string path = Path.Combine(Root, file);
            // Creates any missing parent folders, so callers can write nested paths directly.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private static string DataFile(string name)
        {
            // Data files sit beside the test assembly, under CalvaRel/Data.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CalvaRel", "Data", name);
        }
    }
}
