using System.Runtime.CompilerServices;

// The package folder: part of the data folder path and of every mutex and event name.
[assembly: CalvaRel.PackageFolderName("ObrefenPrinterDriverV4")]
[assembly: InternalsVisibleTo("Tests")]
