/*
 * Context a display is shown in: unspecified, or a summary.
 */
namespace Obrefen.Printers.Extensions.Common.Data
{
    public enum DisplayContext
    {
        UNSPECIFIED,
        SUMMARY
    }
}
