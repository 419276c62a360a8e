namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// The mode the settings window shows: print (the multi-mode main window, also the only mode
    /// of programs without a mode switch), fax or one-touch presets. The callers name each mode
    /// in more than one way; the names of one mode share its value.
    /// </summary>
    public enum UIMode
    {
        Voyager_Multimode,
        PRINT = Voyager_Multimode,
        NORMAL = Voyager_Multimode,
        Basic = Voyager_Multimode,
        ClassicMode = Voyager_Multimode,

        Fax,
        FAX = Fax,

        OneTouch,
        ONE_TOUCH = OneTouch
    }
}
