using System.Runtime.CompilerServices;

// The package folder the auto configuration handler hands to ObrefenBiDi.
[assembly: ValmeLio.PackageFolderName("ObrefenPrinterDriverV4")]
[assembly: InternalsVisibleTo("Tests")]
