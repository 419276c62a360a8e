/*
 * Shows a single text button whose height, label, spacing and weight come from a
 * ButtonMoleculeData, and whose click hands that data's action to the action center.
 * BuildPresentation stores the panel and calls BuildUI. If the label can change at runtime, the
 * tile registers as a string-request listener and updates Content when a new display string
 * arrives.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    class TextButtonTile : TileBase, IButtonTile, ITile, IStringRequestListener
    {
        string _Content;
        FontWeight _fontWeight;
        ButtonMoleculeData _data;
        VDTextButtonTemplate _textButtonControl;
        /// <summary>
        /// Protected so derived tiles can reach the template's button after BuildUI.
        /// </summary>
        protected Button _button;
        
        #region Constructors

        public TextButtonTile(ButtonMoleculeData data, IViewModelServices viewModelServices) : base(viewModelServices)
        {
            _data = data;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The template binds to Content. The setter raises PropertyChanged only when the text
        /// actually changes.
        /// </summary>
        public string Content
        {
            get { return _Content; }
            set
            {
                if (_Content != value)
                {
                    _Content = value;
                    OnPropertyChanged("Content");
                }
            }
        }

        /// <summary>
        /// BuildUI never assigns this property; it sets the weight directly on the button.
        /// </summary>
        public FontWeight FontWeight
        {
            get { return _fontWeight; }
            protected set
            {
                _fontWeight = value;
                OnPropertyChanged("FontWeight");
            }
        }

        #endregion
        

        #region ITile Interface Implementation

        public void BuildUI()
        {
            _textButtonControl = new VDTextButtonTemplate();
            _textButtonControl.DataContext = this;

            _button = _textButtonControl.ButtonContent;
            _button.Click += Button_Click;

            int temp;

            // A missing or non-integer Height leaves the template's own height in place.
            if (_data.Height != null && int.TryParse(_data.Height, out temp))
            {
                _button.Height = temp;
            }

            // The display string is refreshed before it is read, so Content starts with the
            // current text.
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label);
            Content = _data.Label.DisplayString;

            if (_data.VerticalSpacing != null)
            {
                VerticalSpacing = _data.VerticalSpacing;
            }

            _button.FontWeight = _data.UseBoldText ? FontWeights.Bold : FontWeights.Normal;

            // Only labels that can change at runtime register for updates, which then arrive
            // through ProcessStringRequestValueChanged.
            if (_data.Label.CanChangeAtRuntime)
            {
                _viewModelServices.GetStringRequestManager().RegisterStringRequestListener(_data.Label.Request, this);
            }
            
            _panel.Children.Add(_textButtonControl);
        }

        void Button_Click(object sender, RoutedEventArgs e)
        {
            _viewModelServices.GetActionCenter().TakeAction(_data.Action);
        }

	    #endregion

    	#region TileBase Overrides

        /// <summary>
        /// Should not override, use BuildUI
        /// </summary>
	    public override void BuildPresentation(Panel panel)
        {
            // _panel must be set first, because BuildUI adds the template to it.
            _panel = panel;
            BuildUI();
        }

        /// <summary>
        /// Assumes BuildUI has created the template.
        /// </summary>
        protected override void ProcessIsHiddenChanged()
        {
            if (IsHidden)
                _textButtonControl.Visibility = Visibility.Collapsed;
            else
                _textButtonControl.Visibility = Visibility.Visible;
        }

        protected override void ProcessIsEnabledChanged()
        {
            
        }

        #endregion


        /// <summary>
        /// Replaces the button text with the new display string. The request argument is not
        /// checked.
        /// </summary>
        public void ProcessStringRequestValueChanged(StringRequest request, string displayString)
        {
            Content = displayString;
        }

    }
}
