/*
 * Shows a read-only piece of text in one of three templates chosen by style name, with the tile as
 * the template's DataContext. BuildPresentation stores the panel, and BuildUI resolves the display
 * string, sets style, line count, spacing and margins, then adds the template to the panel. Text
 * that can change at runtime is registered with the string request manager, whose callback
 * replaces Content.
 */
using System.Windows.Controls;
using System.Windows;
using VoyagerDesktopUIServices.View.Templates;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.View.Tiles
{
    class TextTile : TileBase, ITextTile, IStringRequestListener
    {
        string _Content;
        /// <summary>
        /// Set only when a left or right margin is given; otherwise it stays a zero Thickness.
        /// </summary>
        Thickness _OverRideMargin;
        TextMoleculeData _data;

        UserControl _textControl;

        public TextTile(TextMoleculeData data, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;
        }

        public string Content
        {
            get
            {
                return _Content;
            }
            set
            {
                if (_Content != value)
                {
                    _Content = value;
                    OnPropertyChanged("Content");
                }
            }
        }

        public Style TextStyle { get; set; }
        public string NumberOfLines { get; set; }
        public Thickness OverRideMargin
        {
            get
            {
                return _OverRideMargin;
            }
            protected set
            {
                if (_OverRideMargin!= value)
                {
                    _OverRideMargin = value;
                    OnPropertyChanged("OverRideMargin");
                }
            }
        }

        public void BuildUI()
        {
            // Two style names get their own templates; any other name uses the plain text
            // template.
            if (_data.Style == "BoxedMessageTextStyle")
            {
                _textControl = new VDBoxedMessageTemplate();
            }
            else if (_data.Style == "RequiredMessageTextStyle")
            {
                _textControl = new VDRequiredMessageTemplate();
            }
            else
            {
                _textControl = new VDTextTemplate();
            }

            _textControl.DataContext = this;

            _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Text);
            // Content is filled from the current display string first, so the text is correct
            // before any runtime update arrives.
            Content = _data.Text.DisplayString;
            if (_data.Text.CanChangeAtRuntime)
            {
                _viewModelServices.GetStringRequestManager().RegisterStringRequestListener(_data.Text.Request, this);
            }
            TextStyle = (Style)Application.Current.Resources[_data.Style];
            NumberOfLines = _data.NumberOfLines;

            if (_data.VerticalSpacing != null)
            {
                VerticalSpacing = _data.VerticalSpacing;
            }

            if (_data.LeftMargin != 0 || _data.RightMargin != 0)
            {
                // Vertical margins are always 0; for example, LeftMargin 10 with RightMargin 0
                // gives Thickness(10,0,0,0).
                OverRideMargin = new Thickness((double)_data.LeftMargin, 0, (double)_data.RightMargin, 0);
            }

            _panel.Children.Add(_textControl);
        }

        public override void BuildPresentation(Panel panel)
        {
            // The panel must be stored before BuildUI runs, because BuildUI adds the template to
            // it.
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (IsHidden)
            {
                // Hidden, rather than Collapsed, keeps the text's layout space.
                _textControl.Visibility = Visibility.Hidden;
            }
            else
            {
                _textControl.Visibility = Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
        }

        /// <summary>
        /// Called by the string request manager for a registered request; the request argument is
        /// not checked, and only the new display string is used.
        /// </summary>
        public void ProcessStringRequestValueChanged(StringRequest request, string displayString)
        {
            Content = displayString;
        }
    }
}
