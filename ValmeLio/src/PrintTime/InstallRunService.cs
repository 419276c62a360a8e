namespace Obrefen.Printers.PrintTime.Interop
{
    /// <summary>
    /// The driver's InstallAndRunService option (HKLM SOFTWARE\Obrefen\PrinterDriver\V6.0\Options):
    /// whether the driver's services are installed and run. On unless the option says otherwise.
    /// </summary>
    public static class InstallRunService
    {
        public enum States
        {
            On = 1
        }
    }
}
