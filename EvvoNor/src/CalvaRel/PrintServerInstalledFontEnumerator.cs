/*
 * Builds one string listing every font family installed on this PC, each paired with the GDI
 * character set reported by a 10-point font of that family. Each entry has the form
 * "Name",charset; and entries are joined with no other separator, so a trailing semicolon always
 * ends a non-empty result.
 */
namespace CalvaRel
{
    using System.Drawing;
    using System.Drawing.Text;
    using System.Printing;
    using System.Text;
    using Microsoft.Samples.Printing.PrinterExtension;
    using VoyagerDesktopUtilities;


    internal class PrintServerInstalledFontEnumerator
    {
        public PrintServerInstalledFontEnumerator(AutoConfigLogger oLogger)
        {
            _AutoConfigLogger = oLogger;
        }

        public string GetResidentTtfFontDataForThisPc()
        {
            StringBuilder sbBuiltinFontFileList = new StringBuilder();

            foreach ( FontFamily fontFamily in FontFamily.Families )
            {
                // Picks the first style the family supports, trying Regular, then Bold, then
                // Italic, and finally falling back to Bold|Italic. The Font constructor throws for
                // a style the family lacks, so a family with no Regular face would otherwise abort
                // the whole enumeration.
                FontStyle fontStyle = fontFamily.IsStyleAvailable( FontStyle.Regular ) ? FontStyle.Regular
                    : fontFamily.IsStyleAvailable( FontStyle.Bold ) ? FontStyle.Bold
                    : fontFamily.IsStyleAvailable( FontStyle.Italic ) ? FontStyle.Italic
                    : FontStyle.Bold | FontStyle.Italic;
                Font font = new Font( fontFamily.Name, 10, fontStyle );
                sbBuiltinFontFileList.AppendFormat("\"{0}\",{1};", fontFamily.Name, font.GdiCharSet);
            }

            return sbBuiltinFontFileList.ToString();
        }

        private AutoConfigLogger _AutoConfigLogger;
    }
}
