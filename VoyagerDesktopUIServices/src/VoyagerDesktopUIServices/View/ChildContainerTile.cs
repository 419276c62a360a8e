using System.Windows;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// This presentation tile is used to house complicated sets of presentation tiles to make nested panels.
    /// The child container tile uses its _container object as the presentation for itself.
    /// </summary>
    /// <remarks>In order to remain consistent with the original 4.x framework each new instance of a child
    /// container tile will house a new instance of a StackPanel container presentation.  This means except for
    /// the optional padding between child container tiles it is not possible to add or remove margin or padding
    /// from child container tiles. This was a design decision to keep them stand-alone pre-packaged tiles.</remarks>
    internal class ChildContainerTile : TileBase, IChildContainerTile
    {
        /// <summary>
        /// Stays null until SetContent is called. BuildPresentation asserts it is set, and the
        /// hidden and enabled handlers dereference it, so SetContent must run before either.
        /// </summary>
        private TileContainerBase _containerPresentation = null;

        /// <summary>
        /// Constructor for the child container tile.
        /// </summary>
        /// <param name="viewModelServices"> The service interface that houses various utility methods for presentation controls.</param>
        public ChildContainerTile(IViewModelServices viewModelServices) : base(viewModelServices)
        {
        }

        /// <summary>
        /// Used to associate the tiles of the container presentation.
        /// </summary>
        /// <param name="containerPresentation"></param>
        public void SetContent(TileContainerBase containerPresentation)
        {
            // Replaces any earlier container. A container that BuildPresentation already added to
            // a panel stays in that panel.
            _containerPresentation = containerPresentation;
        }

        /// <summary>
        /// Called when its time to build this tile's presentation control.
        /// </summary>
        public override void BuildPresentation(System.Windows.Controls.Panel panel)
        {
            _panel = panel;

            ObrefenDebug.Assert(_containerPresentation != null);
            // A WPF element can have only one parent, so building this tile into a second panel
            // while the container is still in the first one throws.
            _panel.Children.Add(_containerPresentation);
        }

        /// <summary>
        /// Set the visibility of the container presentation.
        /// </summary>
        protected override void ProcessIsHiddenChanged()
        {
            //Show and hide this tile.
            if (IsHidden)
                _containerPresentation.Visibility = Visibility.Collapsed;
            else
                _containerPresentation.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Set the enable/disable of the container presentation.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {
            //Enable and disable this tile.
            if (IsEnabled)
                _containerPresentation.IsEnabled = true;
            else
                _containerPresentation.IsEnabled = false;
        }
    }
}
