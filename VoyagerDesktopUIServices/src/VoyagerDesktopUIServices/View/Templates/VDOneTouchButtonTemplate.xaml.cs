using System.Windows;
using System.Windows.Controls;
using VoyagerDesktopUIServices.View.Tiles;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// One-Touch button template
    /// </summary>
    public partial class VDOneTouchButtonTemplate : UserControl
    {
        #region Private Members

        // One touch tile
        private OneTouchListTile _tile;

        #endregion Private Members

        /// <summary>
        /// Initializes a new instance of the <see cref="VDOneTouchButtonTemplate"/> class.
        /// </summary>
        /// <param name="tile">The One-Touch tile that handles the button click.</param>
        public VDOneTouchButtonTemplate(OneTouchListTile tile)
        {
            InitializeComponent();
            // The tile must not be null, because every click is forwarded to it.
            _tile = tile;
        }

        #region Private Methods

        /// <summary>
        /// Invoked when the Click event occurs.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The parameters of the ButtonBase.Click event.</param>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // Passing this control lets the tile tell which of its several preset buttons was
            // pressed.
            _tile.OnButtonClicked(this);
        }

        #endregion Private Methods
    }
}
