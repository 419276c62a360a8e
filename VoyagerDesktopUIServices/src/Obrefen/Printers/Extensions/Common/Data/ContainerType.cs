/*
 * Kinds of UI container, such as main window, dialog, tab, page and popup.
 */
namespace Obrefen.Printers.Extensions.Common.Data
{
    public enum ContainerType
    {
        MAIN_WINDOW,
        DIALOG,
        TAB,
        MOLECULE,
        EXTENSION,
        PANEL,
        PAGE,
        POPUP,
        HEADER
    }
}
