using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// One-Touch container template.
    /// </summary>
    public partial class VDOneTouchContainerTemplate : UserControl
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="VDOneTouchContainerTemplate"/> class.
        /// </summary>
        public VDOneTouchContainerTemplate()
        {
            InitializeComponent();
        }
        #endregion Construction

        #region Public methods

        /// <summary>
        /// Get the content panel at the specified index.
        /// </summary>
        /// <param name="index">The content panel index; 0 or 1.</param>
        /// <returns>The content panel or null.</returns>
        public Panel GetContentPanel(int index)
        {
            // Only indexes 0 and 1 map to a panel, because the container holds exactly two stacked
            // panels in one vertical scroll area.
            switch (index)
            {
                case 0:
                    return ContentPanel1;

                case 1:
                    return ContentPanel2;

                default:
                    // Any other index asserts in debug builds and then falls back to the first
                    // panel, so the method never returns null.
                    ObrefenDebug.Assert(false, "Unexpected index: " + index, "false");
                    return ContentPanel1;  // All these are invalid.
            }
        }
        #endregion Public methods
    }
}
