// Stand-in for the resource lookup of WPF's PresentationFramework (Application.GetResourceStream),
// which Mono lacks. Programs are built against the framework's own assembly; this one, copied
// beside the tests, is loaded in its place under Mono, so that the jobs' logic that reads the
// application's resources (UI data, state rules, application constraints) runs there. As in WPF, a
// relative URI names a resource of the application's assembly (the entry assembly), kept in its
// "<assembly>.g.resources" under the lower-case path.
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Resources;

namespace System.Windows
{
    public class Application
    {
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string sPart = uriResource.OriginalString.TrimStart('/').Replace('\\', '/').ToLowerInvariant();
            Assembly resourceAssembly = Assembly.GetEntryAssembly();
            Stream resources = (resourceAssembly == null) ? null : resourceAssembly.GetManifestResourceStream(resourceAssembly.GetName().Name + ".g.resources");
            if (resources != null)
            {
                using (ResourceReader reader = new ResourceReader(resources))
                {
                    foreach (System.Collections.DictionaryEntry entry in reader)
                    {
                        if ((string)entry.Key == sPart)
                        {
                            return new StreamResourceInfo((Stream)entry.Value, null);
                        }
                    }
                }
            }
            throw new IOException("Cannot locate resource '" + sPart + "'.");
        }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream, string contentType)
        {
            Stream = stream;
            ContentType = contentType;
        }

        public string ContentType { get; private set; }

        public Stream Stream { get; private set; }
    }
}
