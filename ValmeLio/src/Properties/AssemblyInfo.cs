using System.Runtime.CompilerServices;

// The package folder the auto configuration handler hands to ObrefenBiDi.
[assembly: CalvaRel.PackageFolderName("ObrefenPrinterDriverV4")]
[assembly: InternalsVisibleTo("Tests")]
