// The driver package folder, read by App and AutoConfigHandler (the auto-configuration log and
// the BiDi and Global Print Driver calls take it); the same package as CalvaRel's.
[assembly: CalvaRel.PackageFolderName("ObrefenPrinterDriverV4")]

// The tests reach the data model manager, which is internal.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
