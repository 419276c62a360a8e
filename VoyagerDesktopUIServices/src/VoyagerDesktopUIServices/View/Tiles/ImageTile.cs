/*
 * Shows the molecule's picture. Only when the molecule has an action does it turn the cursor into
 * a hand and run that action on left-button release. The disabled state dims the control to half
 * opacity instead of disabling it, so the click handler checks IsEnabled itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// A picture; clicking it runs the molecule's action, if it has one.
    /// </summary>
    class ImageTile : TileBase, IImageTile
    {
        private ImageMoleculeData _data;
        private VDSimpleImageTemplate _control;

        public ImageTile(ImageMoleculeData data, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;

            if (data.VerticalSpacing != null)
            {
                VerticalSpacing = data.VerticalSpacing;
            }
        }

        public void BuildUI()
        {
            _control = new VDSimpleImageTemplate();
            _control.DataContext = this;

            if (_data.Image != null)
            {
                _control.Image.Source = new BitmapImage(new Uri(_data.Image.ImagePath, UriKind.Relative));
            }

            // Without an action no handler is attached, so clicks do nothing and the cursor stays
            // the default.
            if (_data.Action != null)
            {
                _control.Cursor = Cursors.Hand;
                _control.MouseLeftButtonUp += Image_MouseLeftButtonUp;
            }

            _panel.Children.Add(_control);
        }

        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Needed because disabling only changes opacity; the control still receives mouse
            // events while the tile is disabled.
            if (IsEnabled)
            {
                _viewModelServices.GetActionCenter().TakeAction(_data.Action);
            }
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (_control != null)
            {
                _control.Visibility = IsHidden ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            if (_control != null)
            {
                // Full opacity when enabled, half when disabled; IsEnabled on the control itself
                // is left untouched.
                _control.Opacity = IsEnabled ? 1 : 0.5;
            }
        }
    }
}
