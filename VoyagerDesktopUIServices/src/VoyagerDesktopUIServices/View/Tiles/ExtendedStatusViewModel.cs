/*
 * Defines the rows of an extended status list and their kinds. ExtendedStatus has fields for all
 * three kinds, and which Update overload is called decides which get filled; nothing in the class
 * checks that against Type. A printer row sets Image, Message, Body and State. A toner row sets
 * the four colour images and levels. A tray row sets Image, ToolTipText and paper size, colour and
 * type. Every setter but IsLast is private, so Update is the only way to change a row after
 * construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    public enum ExtendedStatusEnum
    {
        /// <summary>
        /// Kind of row, fixed at construction through the Type property.
        /// </summary>
        PRINTER, TONER, TRAY
    }
    public enum PrinterStatusEnum
    {
        /// <summary>
        /// State carried by a printer row through the alert Update overloads.
        /// </summary>
        READY, WARNING, ERROR, UNKNOWN, RESTRICTION, PRINTING
    }

    /// <summary>
    /// One row of the extended status list: a printer alert, the four toner levels, or one tray.
    /// Type says which of the fields below are filled.
    /// </summary>
    public class ExtendedStatus
    {
        public ExtendedStatus(ExtendedStatusEnum type)
        {
            Type = type;
        }

        public ExtendedStatusEnum Type { get; private set; }

        /// <summary>
        /// Set on the last row only, which then draws no divider below it.
        /// </summary>
        public bool IsLast { get; set; }

        /// <summary>
        /// Shared by the printer-alert overloads and the tray overload, each of which overwrites
        /// it.
        /// </summary>
        public BitmapImage Image { get; private set; }
        public string Message { get; private set; }
        public string Body { get; private set; }
        public PrinterStatusEnum State { get; private set; }

        public BitmapImage BlackImage { get; private set; }
        public BitmapImage CyanImage { get; private set; }
        public BitmapImage MagentaImage { get; private set; }
        public BitmapImage YellowImage { get; private set; }
        public string BlackLevel { get; private set; }
        public string CyanLevel { get; private set; }
        public string MagentaLevel { get; private set; }
        public string YellowLevel { get; private set; }

        public string ToolTipText { get; private set; }
        public string PaperSize { get; private set; }
        public string PaperColor { get; private set; }
        public string PaperType { get; private set; }

        /// <summary>
        /// A printer alert whose text starts with a code: the code is the message.
        /// </summary>
        public void Update(BitmapImage image, string message, string body, PrinterStatusEnum state)
        {
            Image = image;
            Message = message;
            Body = body;
            State = state;
        }

        /// <summary>
        /// Alert without a code: Message is set to the empty string.
        /// </summary>
        public void Update(BitmapImage image, string body, PrinterStatusEnum state)
        {
            Update(image, "", body, state);
        }

        /// <summary>
        /// Toner row: one image and one level string per colour, black, cyan, magenta and yellow.
        /// </summary>
        public void Update(BitmapImage blackImage, BitmapImage cyanImage, BitmapImage magentaImage, BitmapImage yellowImage,
                           string blackLevel, string cyanLevel, string magentaLevel, string yellowLevel)
        {
            BlackImage = blackImage;
            CyanImage = cyanImage;
            MagentaImage = magentaImage;
            YellowImage = yellowImage;
            BlackLevel = blackLevel;
            CyanLevel = cyanLevel;
            MagentaLevel = magentaLevel;
            YellowLevel = yellowLevel;
        }

        /// <summary>
        /// Tray row; leaves Message, Body, State and the toner fields as they were.
        /// </summary>
        public void Update(BitmapImage trayImage, string toolTipText, string paperSize, string paperColor, string paperType)
        {
            Image = trayImage;
            ToolTipText = toolTipText;
            PaperSize = paperSize;
            PaperColor = paperColor;
            PaperType = paperType;
        }
    }
}
