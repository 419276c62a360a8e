/*
 * Builds a button whose content is a horizontal row: the optional image, then the optional label.
 * Its width and height are taken from the molecule's strings when they parse as numbers. A click
 * passes the molecule's action to the action center. The label text is refreshed through the
 * string request manager before it is read for both the text and the tooltip.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// A button showing the molecule's image and label; clicking it runs the molecule's action.
    /// </summary>
    class ImageButtonTile : TileBase, IButtonTile
    {
        private ButtonMoleculeData _data;
        private VDImageButtonTemplate _control;

        public ImageButtonTile(ButtonMoleculeData data, IViewModelServices viewModelServices)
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
            // The molecule's flag picks whether the template draws a transparent border.
            _control = new VDImageButtonTemplate(_data.useTransparentButtonBorder);
            _control.DataContext = this;

            StackPanel content = new StackPanel { Orientation = Orientation.Horizontal };
            if (_data.Image != null)
            {
                // Stretch.None keeps the picture at its own size instead of scaling it to the
                // button.
                content.Children.Add(new Image { Source = new BitmapImage(new Uri(_data.Image.ImagePath, UriKind.Relative)), Stretch = System.Windows.Media.Stretch.None });
            }
            if (_data.Label != null)
            {
                // Refreshes DisplayString before the text block and the tooltip read it, so both
                // show the same resolved text.
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label);
                TextBlock label = new TextBlock { Text = _data.Label.DisplayString, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 0, 0) };
                label.FontWeight = _data.UseBoldText ? FontWeights.Bold : FontWeights.Normal;
                content.Children.Add(label);
                _control.ButtonContent.ToolTip = _data.Label.DisplayString;
            }
            _control.ButtonContent.Content = content;

            // Example: Width "120" sets 120; a null, empty or non-numeric string fails TryParse
            // and leaves the template's own size in place.
            double size;
            if (double.TryParse(_data.Width, out size))
            {
                _control.ButtonContent.Width = size;
            }
            if (double.TryParse(_data.Height, out size))
            {
                _control.ButtonContent.Height = size;
            }

            _control.ButtonContent.Click += Button_Click;
            _panel.Children.Add(_control);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // A button without an action does nothing when clicked.
            if (_data.Action != null)
            {
                _viewModelServices.GetActionCenter().TakeAction(_data.Action);
            }
        }

        public override void BuildPresentation(Panel panel)
        {
            // The panel must be set before BuildUI adds the control to it.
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
                _control.IsEnabled = IsEnabled;
            }
        }
    }
}
