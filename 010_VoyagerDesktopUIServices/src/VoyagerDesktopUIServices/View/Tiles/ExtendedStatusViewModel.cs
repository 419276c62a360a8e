using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Obrefen.Printers.Extensions.Common.Handlers;
using Obrefen.Printers.Extensions.Common.ImageServices;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Presentation;
using Obrefen.Printers.Extensions.Common.Presenters;
using Obrefen.Printers.Extensions.Common.Utility;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// PRINTER is 0, so an unset ExtendedStatusEnum reads PRINTER.
    /// </summary>
    public enum ExtendedStatusEnum
    {
        PRINTER, TONER, TRAY
    }
    /// <summary>
    /// READY is 0, so an unset PrinterStatusEnum reads READY, not UNKNOWN.
    /// </summary>
    public enum PrinterStatusEnum
    {
        READY, WARNING, ERROR, UNKNOWN, RESTRICTION, PRINTING
    }
}
