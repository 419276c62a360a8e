using System.Runtime.CompilerServices;

[assembly: JobTracker.AppPackageName("ObrefenPrinterDriverV4")]
[assembly: InternalsVisibleTo("Tests")]
