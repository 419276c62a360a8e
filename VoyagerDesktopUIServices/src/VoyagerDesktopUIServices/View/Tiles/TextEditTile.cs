/*
 * Shows a text-edit field tied to a string feature binding, with an optional default value, an
 * optional font-family binding, an info badge and validation. The constructor subscribes to the
 * bindings, fixes the maximum length and fills the info badge. BuildPresentation stores the panel,
 * and BuildUI creates a template that fits the data, makes this tile its DataContext, resolves the
 * labels, loads the initial text and adds the template to the panel. Edits flow through
 * EditContent into the binding, binding changes flow back into EditContent, and a change of font
 * name rebuilds the control. WPF validation reaches IsContentValid through IDataErrorInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using VoyagerDesktopUIServices.View.Templates;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View.Tiles
{
    class TextEditTile : TileBase, ITextEditTile, IDataErrorInfo
    {
        /// <summary>
        /// Backing field for EditContent; InitializeEditContent writes it directly to clear the
        /// text without pushing an empty value into the binding.
        /// </summary>
        string _EditContent;
        OptionData _defaultValue = new OptionData();
        /// <summary>
        /// Set only by CreateTextBoxControl; the HasDefaultValue getter also requires IsEnabled.
        /// </summary>
        bool _hasDefaultValue;
        bool _isRequired;
        Visibility _infoMessageRectVisibility = Visibility.Collapsed;
        string _infoButtonTooltip = "";
        
        protected TextEditMoleculeData _data;
        protected StringFeatureDataBinding _dataBinding;
        /// <summary>
        /// Optional binding whose value names the font family for the text; it may be null.
        /// </summary>
        protected StringFeatureDataBinding _dataBindingOptional;

        protected TextEditTemplateBase _textBoxControl;
        /// <summary>
        /// Set only for obscured (password) fields, and then it is the same object as
        /// _textBoxControl.
        /// </summary>
        protected ObscuredTextEditTemplateBase _obscuredTextControl;

        public TextEditTile(TextEditMoleculeData data, StringFeatureDataBinding dataBinding, StringFeatureDataBinding fontFamilyDataBinding, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;
            _dataBinding = dataBinding;
            _dataBindingOptional = fontFamilyDataBinding;

            // The main binding is required, because it is used here without a null check.
            _dataBinding.PropertyChanged += DataBinding_PropertyChanged;

            if (_dataBindingOptional != null)
            {
                _dataBindingOptional.PropertyChanged += DataBindingOptional_PropertyChanged;
            }

            // The maximum length comes from the custom value service for custom values. Otherwise
            // it is the range's upper bound (Item2) when the data asks for the feature's limit,
            // and the data's fixed default in all other cases.
            if (data.Type == TextEditMoleculeData.TextEditType.CUSTOM_VALUE)
            {
                MaxTextLength = viewModelServices.GetCustomValueService().MaxCharacters;
            }
            else if (_data.UseFeatureMaxChars)
            {
                MaxTextLength = dataBinding.Range.Item2;
            }
            else
            {
                MaxTextLength = _data.DefaultMaxChars;
            }

            InfoMessageRectVisibility = Visibility.Collapsed;
            InfoButtonTooltip = "";

            InitializeInfoButton();
        }

        public string Label { get; set; }
        public string SecondaryLabel { get; set; }
        public Style TextStyle { get; set; }
        public System.Windows.Media.FontFamily TextFontFamily { get; set; }
        public int MaxTextLength { get; private set; }

        public string DropDownButtonSource { get; private set; }

        public string EditContent
        {
            get
            {
                return _EditContent;
            }
            set
            {
                // A value equal to the default's display string goes through SetDefaultValue, and
                // any other value through SetValue, which also marks the binding as specified. If
                // the binding reports the new CurrentValue, DataBinding_PropertyChanged assigns
                // the same text back, and this equality check ends that round trip.
                if (_EditContent != value)
                {
                    _EditContent = value;
                    if (HasDefaultValue && _EditContent == DefaultValue.DisplayData.DisplayString)
                    {
                        SetDefaultValue();
                    }
                    else
                    {
                        SetValue(_EditContent);
                    }

                    OnPropertyChanged("EditContent");
                }
            }
        }

        public OptionData DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                if (_defaultValue != value)
                {
                    _defaultValue = value;
                    OnPropertyChanged("DefaultValue");
                }
            }
        }

        /// <summary>
        /// Reports false while the tile is disabled, even when a default exists, so a tile that is
        /// disabled when CreateTextBoxControl runs gets no default-value menu.
        /// </summary>
        public bool HasDefaultValue
        {
            get
            {
                return IsEnabled && _hasDefaultValue;
            }
            private set
            {
                if (_hasDefaultValue != value)
                {
                    _hasDefaultValue = value;
                    OnPropertyChanged("HasDefaultValue");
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

        public Visibility InfoMessageRectVisibility
        {
            get
            {
                return _infoMessageRectVisibility;
            }
            set
            {
                _infoMessageRectVisibility = value;
                OnPropertyChanged("InfoMessageRectVisibility");
            }
        }

        public string InfoButtonTooltip
        {
            get
            {
                return _infoButtonTooltip;
            }
            set
            {
                _infoButtonTooltip = value;
                OnPropertyChanged("InfoButtonTooltip");
            }
        }

        /// <summary>
        /// This can run more than once: the font-family handler removes the old template and calls
        /// it again, which creates a new template.
        /// </summary>
        public void BuildUI()
        {
            CreateTextBoxControl();

            _textBoxControl.DataContext = this;

            // Valid characters come from the custom value service, then from the binding's
            // supported characters, then from the data's defaults, in that order. Without
            // UseFeatureSupportedChars the template's own setting is left in place.
            if (_data.UseFeatureSupportedChars)
            {
                if (_data.Type == TextEditMoleculeData.TextEditType.CUSTOM_VALUE)
                {
                    _textBoxControl.ValidCharacters = _viewModelServices.GetCustomValueService().ValidCharacters;
                }
                else if (_dataBinding.SupportedCharacters != null)
                {
                    _textBoxControl.ValidCharacters = _dataBinding.SupportedCharacters;
                }
                else
                {
                    _textBoxControl.ValidCharacters = _data.DefaultSupportedChars;
                }
            }

            if (_data.Label != null)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label);
                Label = _data.Label.DisplayString;
            }

            if (_data.SecondaryLabel != null)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.SecondaryLabel);
                // This label id is a format string that string.Format fills with the range's upper
                // bound; for example, with Range.Item2 of 8 the text gets "8".
                if (_data.SecondaryLabel.BaseString == "IDS_PASSCODE_LENGTH_SINGLE_VALUE")
                {
                    SecondaryLabel = string.Format(_data.SecondaryLabel.DisplayString, _dataBinding.Range.Item2.ToString());
                }
                else
                {
                    SecondaryLabel = _data.SecondaryLabel.DisplayString;
                }
            }
            else
            {
                SecondaryLabel = " ";
            }

            InitializeEditContent();

            // The style is looked up by key in the application resources; an unknown key gives
            // null, which the cast passes through.
            TextStyle = (Style)Application.Current.Resources[_data.Style];

            if (_dataBindingOptional != null)
            {
                // A font name that the FontFamily constructor rejects is ignored, and the previous
                // TextFontFamily is kept.
                try
                {
                    System.Windows.Media.FontFamily fontFamily = new System.Windows.Media.FontFamily(_dataBindingOptional.CurrentValue);
                    TextFontFamily = fontFamily;
                }
                catch { }
            }

            if (_data.VerticalSpacing != null)
            {
                VerticalSpacing = _data.VerticalSpacing;
            }

            // Under high contrast with a window colour that is not pure white, the white arrow
            // image is used; otherwise the black one.
            if (SystemParameters.HighContrast)
            {
                System.Windows.Media.Color systemWindowColor = System.Windows.SystemColors.WindowColor;
                if (systemWindowColor.R != 255 ||
                    systemWindowColor.G != 255 ||
                    systemWindowColor.B != 255)
                {
                    DropDownButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Element_DownArrow_FFFFFF.png", "UI_DownArrow");
                }
                else
                {
                    DropDownButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Element_DownArrow_000000.png", "UI_DownArrow");
                }
            }
            else
            {
                DropDownButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Element_DownArrow_000000.png", "UI_DownArrow");
            }

            _panel.Children.Add(_textBoxControl);
        }

        public void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When the binding's value changes, a specified value is copied into EditContent, and
            // an unspecified one reruns the default or empty setup.
            if (e.PropertyName == "CurrentValue" )
            {
                if (_dataBinding.IsSpecified())
                {
                    EditContent = _dataBinding.CurrentValue;
                }
                else
                {
                    InitializeEditContent();
                }
            }
        }

        public void DataBindingOptional_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue" )
            {
                try
                {
                    // Rebuilds only when the new font name differs from the one in use. The old
                    // template is taken off the panel first, because BuildUI creates and adds a
                    // new one. Any exception leaves the current UI as it is.
                    if (TextFontFamily.Source != _dataBindingOptional.CurrentValue)
                    {
                        _panel.Children.Remove(_textBoxControl);
                        BuildUI();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Chooses the template: a default-value menu when the enabled tile has a default;
        /// otherwise a popup or inline obscured template for obscured text; otherwise a plain text
        /// box, whose height is set only when the data gives a positive height.
        /// </summary>
        protected virtual void CreateTextBoxControl()
        {
            if (_data.DefaultValue != null && _data.DefaultValue.DisplayData != null)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.DefaultValue.DisplayData);
                DefaultValue = _data.DefaultValue;
                HasDefaultValue = true;
            }

            if (HasDefaultValue)
            {
                _textBoxControl = new VDTextEditWithMenuTemplate();
                var controlTemplate = _textBoxControl as VDTextEditWithMenuTemplate;
                controlTemplate.DefaultValueMenuItem.Click += DefaultValueMenuItem_Click;
            }
            else if (_data.ObscureText)
            {
                // The template is told whether a password is already stored, based on the
                // binding's current value being non-empty; CurrentValue must not be null here.
                bool hasPasswordBeenEntered = _dataBinding.CurrentValue.Length > 0;
                if (_data.IsPrintTimeContext == true)
                {
                    _obscuredTextControl = new VDPopupPasswordTemplate(hasPasswordBeenEntered);
                }
                else
                {
                    _obscuredTextControl = new VDObscuredTextTemplate(hasPasswordBeenEntered);
                }
                _textBoxControl = _obscuredTextControl;
            }
            else
            {
                _textBoxControl = new VDTextEditTemplate();
                if (_data.Height > 0)
                {
                    (_textBoxControl as VDTextEditTemplate).TextBox.Height = _data.Height;
                }
            }
        }

        private void DefaultValueMenuItem_Click(object sender, RoutedEventArgs e)
        {
            SetDefaultValue();
        }

        /// <summary>
        /// Writes the default's display text to the binding. For the sender-email value the binding
        /// is then marked unspecified, so it holds the text but reports it as not specified.
        /// </summary>
        protected virtual void SetDefaultValue()
        {
            _dataBinding.CurrentValue = DefaultValue.DisplayData.DisplayString;
            if (DefaultValue.ValueEnum == ObbeNo.DataModelIdsClr.ValueEnum.Email_Sender)
            {
                _dataBinding.SetIsSpecified(false);
            }
        }

        /// <summary>
        /// Any edit that is not the default marks the binding as specified. Emptying an obscured
        /// field calls AllowPasswordReveal on its template.
        /// </summary>
        private void SetValue(string value)
        {
            _dataBinding.CurrentValue = value;
            _dataBinding.SetIsSpecified(true);

            if (value.Length == 0 && _obscuredTextControl != null)
            {
                _obscuredTextControl.AllowPasswordReveal();
            }
        }

        /// <summary>
        /// Order matters. A specified value is loaded first. Then an empty value, or one matching
        /// the default, is replaced by the default text, which also becomes the template's default.
        /// Only when neither applies and the binding is unspecified is the text cleared, through
        /// the backing field so the binding is not written. For example, an unspecified binding
        /// holding "" with default "X" ends with EditContent "X", set through SetDefaultValue.
        /// _textBoxControl must already exist.
        /// </summary>
        protected virtual void InitializeEditContent()
        {
            if (_dataBinding.IsSpecified())
            {
                EditContent = _dataBinding.CurrentValue;
            }

            if (DefaultValue != null && DefaultValue.DisplayData != null)
            {
                if (_dataBinding.CurrentValue == string.Empty || _dataBinding.CurrentValue == DefaultValue.DisplayData.DisplayString)
                {
                    EditContent = _textBoxControl.DefaultValue = DefaultValue.DisplayData.DisplayString;
                    return;
                }
            }

            if (!_dataBinding.IsSpecified())
            {
                _EditContent = "";
                OnPropertyChanged("EditContent");
            }
        }


        /// <summary>
        /// Joins the cbr and configuration restriction messages, in that order, with a newline
        /// between them; for example, "A" and "B" give the tooltip "A", a newline, then "B". When
        /// both are empty, the badge keeps its collapsed state. Both getters must return non-null
        /// strings.
        /// </summary>
        protected virtual void InitializeInfoButton()
        {
            bool hasCBR = false;
            bool hasConfigRestriction = false;
            string msg = "";

            if (_dataBinding.GetCbrMessage().Length > 0)
            {
                hasCBR = true;
                if (msg.Length > 0)//if a message exists. append new message to list
                {
                    msg += "\n";
                }
                msg += _dataBinding.GetCbrMessage();
            }

            if (_dataBinding.GetConfigRestrictionMessage().Length > 0)
            {
                hasConfigRestriction = true;
                if (msg.Length > 0)//if a message exists. append new message to list
                {
                    msg += "\n";
                }
                msg += _dataBinding.GetConfigRestrictionMessage();
            }

            if (hasCBR || hasConfigRestriction)//Display the Info button.
            {
                InfoMessageRectVisibility = Visibility.Visible;
                InfoButtonTooltip = msg;
            }
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (IsHidden)
            {
                _textBoxControl.Visibility = Visibility.Hidden;
            }
            else
            {
                _textBoxControl.Visibility = Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            // The template applies the enabled state itself, instead of a plain IsEnabled
            // assignment.
            _textBoxControl.OnIsEnabledChanged(IsEnabled);
        }

        public string Error
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Each validation query from WPF also asks the command manager to re-evaluate CanExecute,
        /// so commands refresh whenever validation runs.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                CommandManager.InvalidateRequerySuggested();
                return GetValidationError(propertyName);
            }
        }

        private string GetValidationError(string propertyName)
        {
            if (propertyName == "EditContent")
            {
                var isValid = IsContentValid;
                return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Disabled tiles, and hidden tiles whose data opts out of validation, pass. A required
        /// field fails when blank. After that the data's validation type decides, and any type not
        /// listed passes.
        /// </summary>
        public bool IsContentValid
        {
            get
            {
                if (!IsEnabled)
                {
                    return true;
                }

                if (IsHidden && _data.DoNotValidateHiddenMolecule)
                {
                    return true;
                }

                if (IsRequired && string.IsNullOrWhiteSpace(EditContent))
                {
                    return false;
                }

                switch (_data.Validation)
                {
                    case TextEditMoleculeData.ValidationType.NOT_EMPTY:
                    case TextEditMoleculeData.ValidationType.USE_FEATURE_RANGE:
                        // Both types only require some text that is not whitespace.
                        return !string.IsNullOrWhiteSpace(EditContent);

                    case TextEditMoleculeData.ValidationType.NOT_ALL_SPACES:
                        if (string.IsNullOrEmpty(EditContent))
                        {
                            return true;
                        }
                        // Fails only when every character is a plain space, such as "   "; an
                        // empty string passes.
                        return !EditContent.All(c => " ".Contains(c));

                    case TextEditMoleculeData.ValidationType.NOT_SPECIAL_CHARS_ONLY:
                        if (!string.IsNullOrWhiteSpace(EditContent))
                        {
                            // Blank text fails, and so does text made only of the listed
                            // characters; a single other character anywhere makes it pass.
                            return !EditContent.All(c => "\\/:*?“<>|;".Contains(c));
                        }
                        return false;

                    case TextEditMoleculeData.ValidationType.PASSCODE:
                        // Empty text passes; otherwise the length must reach the range's lower
                        // bound. For example, with Item1 of 4, "123" fails and "1234" passes.
                        if (EditContent.Length == 0)
                        {
                            return true;
                        }
                        return (EditContent.Length >= _dataBinding.Range.Item1 && !string.IsNullOrWhiteSpace(EditContent));

                    case TextEditMoleculeData.ValidationType.REQUIRED_PASSCODE:
                        // The text must be digits only and at least as long as the lower bound;
                        // "12a4" fails, and empty text fails because it is blank.
                        if (!EditContent.All(c => "0123456789".Contains(c)) || string.IsNullOrWhiteSpace(EditContent))
                        {
                            return false;
                        }
                        return (EditContent.Length >= _dataBinding.Range.Item1);

                    case TextEditMoleculeData.ValidationType.SPECIAL_PAGES_RANGE:
                        return _viewModelServices.GetSpecialPagesServices().IsValidPageRange(EditContent);

                    case TextEditMoleculeData.ValidationType.NOT_SPECIAL_CHARS_JOB_START_MESSAGE:
                        if (EditContent.Length == 0)
                        {
                            return true;
                        } 
                        // Empty text passes; any one listed character anywhere makes the text
                        // fail.
                        return !EditContent.Any(c => "\\\\*?@\\“~!\\'#$%%^&&+='\"<>{}[]|/`".Contains(c));

                    case TextEditMoleculeData.ValidationType.NOT_SPECIAL_CHARS_ACCOUNT_INFO:
                        if (EditContent.Length == 0)
                        {
                            return true;
                        } 
                        // Same rule as the job start message, with a different character set.
                        return !EditContent.Any(c => ",\\:*?\"'<>{}[]|;/".Contains(c));
                }

                return true;
            }
        }
    }
}
