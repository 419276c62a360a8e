using QueueSettingsMgr;

// The driver package folder, read by App and AutoConfigHandler (the auto-configuration log and
// the BiDi and Global Print Driver calls take it); the same package as CalvaRel's.
[assembly: PackageFolderName("ObrefenPrinterDriverV4")]
