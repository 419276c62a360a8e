namespace CalvaRel
{
    /// <summary>
    /// What one run of the program does, chosen by ParseCommandLineArguments from the switches.
    /// </summary>
    enum ExecutionModeEnum
    {
        NgenOnly,                       // Only -IN or -UN was given.
        NewOrChangedPrinters,           // -c
        ExpressNewOrChangedPrinters,    // -e
        RefreshAllPrinters,             // No recognized switch.
        XmlConfigForSpecificUser,       // -u
        WarmupDesktopPrintExperience    // -w
    }

    /// <summary>
    /// The ngen request, kept apart from the mode because one command line can carry both.
    /// </summary>
    enum NgenRequestEnum
    {
        NgenNotRequested,
        InstallNgenAllDesktopApps,      // -IN
        UninstallOrRemoveNativeImages   // -UN
    }
}
