/*
 * Presents a text or password entry bound to a string feature, with an optional option feature
 * deciding whether input is masked. Values flow both ways: EditContent writes into the string
 * binding, and the binding's CurrentValue change events write back into EditContent, where the
 * setter's equality check ends the echo. BuildPresentation must run before hide or enable changes,
 * because it stores the panel and builds the template control. Validity uses the binding's Range
 * as minimum and maximum length.
 */
using System;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using VoyagerDesktopUIServices.View.Templates;
using System.Windows.Controls;
using System.Windows;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using System.ComponentModel;
using System.Windows.Input;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// View side of MaskedTextEntry.
    /// </summary>
    internal class MaskedTextEntryTile : TileBase, IMaskedTextEntryTile, IDataErrorInfo, IStringRequestListener
    {
        private string _label;
        private string _EditContent;
        private bool _maskOn = true;
        private bool _isRequired;
        private MaskedTextEntryMoleculeData _data;
        /// <summary>
        /// Required: the constructor subscribes to it and reads its Range and CurrentValue without
        /// a null check.
        /// </summary>
        private StringFeatureDataBinding _contentFeatureDataBinding;
        /// <summary>
        /// May be null, in which case the tile keeps masking on.
        /// </summary>
        private OptionFeatureDataBinding _maskFeatureDataBinding;

        private PasswordTemplateBase _textEntryControl;
        /// <summary>
        /// Set only for the popup password style; ProcessIsEnabledChanged does nothing while either
        /// is null.
        /// </summary>
        private Grid _controlGrid;
        private TextBox _textBoxControl;

        public MaskedTextEntryTile(MaskedTextEntryMoleculeData data,
         StringFeatureDataBinding contentFeatureDataBinding,
         OptionFeatureDataBinding maskFeatureDataBinding,
         IViewModelServices viewModelServices) : base(viewModelServices)
        {
            _data = data;
            _contentFeatureDataBinding = contentFeatureDataBinding;
            _maskFeatureDataBinding = maskFeatureDataBinding;
            // Changes made elsewhere to the feature flow back into EditContent through this
            // handler.
            _contentFeatureDataBinding.PropertyChanged += ContentFeature_PropertyChanged;
            EditContent = _contentFeatureDataBinding.CurrentValue;

            if (_maskFeatureDataBinding != null)
            {
                _maskFeatureDataBinding.PropertyChanged += MaskFeature_PropertyChanged;
                SetMaskFlag();
            }
            // Range.Item2 is the upper length limit, and Range.Item1 is the lower limit checked by
            // GetIsValid.
            MaxTextLength = _contentFeatureDataBinding.Range.Item2;
        }

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                if (_label != value)
                {
                    _label = value;
                    OnPropertyChanged("Label");
                }
            }
        }

        public string EditContent
        {
            get
            {
                return _EditContent;
            }
            set
            {
                if (_EditContent != value)
                {
                    _EditContent = value;
                    // Pushes each edit straight into the feature. When the binding then raises a
                    // CurrentValue change, ContentFeature_PropertyChanged sets the same string and
                    // the equality check above stops the loop.
                    _contentFeatureDataBinding.CurrentValue = _EditContent;
                    OnPropertyChanged("EditContent");
                }
            }
        }

        public bool MaskOn
        {
            get
            {
                return _maskOn;
            }
            set
            {
                if (_maskOn != value)
                {
                    _maskOn = value;
                    OnPropertyChanged("MaskOn");
                }
            }
        }



        public bool IsRequired
        {
            get
            {
                return _isRequired;
            }
            set
            {
                if (_isRequired != value)
                {
                    _isRequired = value;
                    OnPropertyChanged("IsRequired");
                }
            }
        }

        public int MaxTextLength { get; private set; }

        public void BuildUI()
        {
            // The popup template exposes its grid and text box so the enabled state can recolour
            // and clear them; the masked template has no such parts.
            if (_data.Style == MaskedTextEntryMoleculeData.MaskedTextEntryStyle.POP_UP_PASSWORD)
            {
                _textEntryControl = new VDPopupTextBoxTemplate();
                _controlGrid = (_textEntryControl as VDPopupTextBoxTemplate).ControlGrid;
                _textBoxControl = (_textEntryControl as VDPopupTextBoxTemplate).TextBox;
            }
            else
            {
                _textEntryControl = new VDMaskedTextEntryTemplate();
            }
            _textEntryControl.DataContext = this;
            _textEntryControl.ValidCharacters = _contentFeatureDataBinding.SupportedCharacters; ;
            // Refreshes the label's display string before reading it. Labels that can change at
            // runtime also register this tile, so ProcessStringRequestValueChanged repeats this
            // refresh.
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label);
            Label = _data.Label.DisplayString;
            if (_data.Label.CanChangeAtRuntime)
            {
                _viewModelServices.GetStringRequestManager().RegisterStringRequestListener(_data.Label.Request, this);
            }
            // Re-reads the feature value and mask state, since either may have changed between
            // construction and building the UI.
            EditContent = _contentFeatureDataBinding.CurrentValue;
            SetMaskFlag();
            if (_data.VerticalSpacing != null)
            {
                this.VerticalSpacing = _data.VerticalSpacing;
            }
            this._panel.Children.Add(_textEntryControl);
        }

        private void SetMaskFlag()
        {
            // Password masking should always be enforced by the tile.
            if (_maskFeatureDataBinding != null && _maskFeatureDataBinding.IsSupported())
            {
                // Masking follows the option only when the option is supported: it is on exactly
                // when the option's value equals the configured mask-on option, and off otherwise.
                MaskOn = (_maskFeatureDataBinding.CurrentValue == _data.MaskOnOptionData.ValueEnum);
            }
            else
            {
                // With no option binding, or one that is not supported, the field stays masked.
                MaskOn = true;
            }
        }

        private void MaskFeature_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetMaskFlag();
        }
        private void ContentFeature_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue")
                EditContent = _contentFeatureDataBinding.CurrentValue;
        }

        public override void BuildPresentation(System.Windows.Controls.Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        override protected void ProcessIsHiddenChanged()
        {
            if (this.IsHidden)
            {
                // Hidden keeps the control's layout space, unlike Collapsed. This acts on the
                // control made in BuildUI, so it expects BuildPresentation to have run.
                _textEntryControl.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                _textEntryControl.Visibility = System.Windows.Visibility.Visible;
            }
        }

        override protected void ProcessIsEnabledChanged()
        {
            if (_textBoxControl != null && _controlGrid != null)
            {
                // Set text BG color for PopUp password only.
                if (IsEnabled)
                {
                    _textBoxControl.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                    // Writes the backing field, not EditContent, so showing or clearing the text
                    // never writes back into the feature; re-enabling restores the stored value.
                    _EditContent = _contentFeatureDataBinding.CurrentValue;
                    OnPropertyChanged("EditContent");
                }
                else
                {
                    // While disabled, the box shows the popup's disabled brush and empty text,
                    // leaving the feature's value unchanged.
                    _textBoxControl.Background = _textBoxControl.FindResource("PTPopupDisabledBackgroundBrush") as System.Windows.Media.Brush;
                    _EditContent = "";
                    OnPropertyChanged("EditContent");
                }
            }
        }

        public bool GetIsValid()
        {
            // Example with Range (3, 20): when required, "" and "ab" fail, "   " fails as
            // whitespace, and "abc" passes. When not required, "" passes and any other text must
            // meet the same two checks.
            if (IsRequired) return (EditContent.Length >= _contentFeatureDataBinding.Range.Item1 && !string.IsNullOrWhiteSpace(EditContent));
            else if (EditContent.Length == 0) return true;
            else return (EditContent.Length >= _contentFeatureDataBinding.Range.Item1 && !string.IsNullOrWhiteSpace(EditContent));
        }

        #region IDataErrorInfo Members

        public string Error
        {
            get { return null; }
        }

        public string this[string columnName]
        {
            get
            {
                // Each validation query from WPF binding triggers a requery so commands
                // re-evaluate CanExecute; returning null means the column has no error.
                CommandManager.InvalidateRequerySuggested();
                return null;
            }
        }

        #endregion
        #region IStringRequestListener  Members
        public void  ProcessStringRequestValueChanged(StringRequest request, string displayString)
        {
            // Called by the string request manager after a registered label request changes; it
            // refreshes Label and raises its change notification.
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label);
            Label = _data.Label.DisplayString;
        }
        #endregion        
    }
}
