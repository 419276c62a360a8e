using System.Windows;
using System.Windows.Controls;
using VoyagerDesktopUIServices.View.Tiles;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Annotation drawing template.
    /// </summary>
    public partial class VDAnnotationDrawingTemplate : UserControl
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="VDAnnotationDrawingTemplate"/> class.
        /// </summary>
        public VDAnnotationDrawingTemplate()
        {
            // Only builds the label and the clipped canvas; drawing on the surface is done by the
            // code that hosts this control.
            InitializeComponent();
        }
        #endregion
    }
}
