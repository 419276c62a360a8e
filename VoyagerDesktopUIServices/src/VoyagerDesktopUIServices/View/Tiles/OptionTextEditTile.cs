using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media;
using VoyagerDesktopUIServices.View.Templates;
using VoyagerDesktopUIServices.TextResources;

using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Text entry tile bound to an option feature. The text either matches the display string of a
    /// supported option or is stored as a custom value.
    /// </summary>
    class OptionTextEditTile : TileBase, ITextEditTile, IDataErrorInfo
    {
        private OptionData _DefaultValue = new OptionData();
        private string _SecondaryLabel;
        private string _EditContent;

        private bool _isRequired;

        private TextEditMoleculeData            _data;
        protected OptionFeatureDataBinding      _dataBinding;

        // The default value in value enum format
        protected ValueEnum                     _defaultValueEnum;
        private TextEditTemplateBase            _textBoxControl;

        /// <summary>
        /// Tile for users to type in text from a character set
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dataBinding"></param>
        /// <param name="viewModelServices"></param>
        public OptionTextEditTile(TextEditMoleculeData data, OptionFeatureDataBinding dataBinding, IViewModelServices viewModelServices) : base(viewModelServices)
        {
            // Store the data
            _data                       = data;
            _dataBinding                = dataBinding;
            _dataBinding.PropertyChanged += new PropertyChangedEventHandler(DataBinding_PropertyChanged);

            if (data.Type == TextEditMoleculeData.TextEditType.CUSTOM_VALUE)
            {
                MaxTextLength = viewModelServices.GetCustomValueService().MaxCharacters;
            }
            else
            {
                // If the Molecule Data says using the feature max then do so, otherwise use the hardcoded value
                if (_data.UseFeatureMaxChars == true)
                {
                    MaxTextLength = dataBinding.Range.Item2;
                }
                else
                {
                    MaxTextLength = _data.DefaultMaxChars;
                }
            }
        }


        /// <summary>
        /// Label for the text field
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Style used for the text within the tile
        /// </summary>
        public Style TextStyle { get; set; }

        /// <summary>
        /// Maximum number of characters permitted for the entered text.
        /// </summary>
        public int MaxTextLength { get; private set; }

        /// <summary>
        /// Image used for the DropDownButton
        /// </summary>
        public string DropDownButtonSource { get; private set; }

        /// <summary>
        /// Where or not this edit menu has a default value. 
        /// </summary>
        public bool HasDefaultValue { get; private set; }

        public string SecondaryLabel
        {
            get
            {
                return _SecondaryLabel;
            }

            set
            {
                if (_SecondaryLabel != value)
                {
                    _SecondaryLabel = value;
                    OnPropertyChanged("SecondaryLabel");
                }
            }
        }

        public string EditContent
        {
            get { return _EditContent; }

            set
            {
                // Writing the feature's generic custom display string is ignored unless the
                // default itself is custom. This keeps the "custom" placeholder out of the box.
                if (value != GetDisplayStringForValue(ValueEnum.CUSTOM) || _defaultValueEnum == ValueEnum.CUSTOM)
                {
                    _EditContent = value;

                    // Typing text equal to the default's display string applies the default value
                    // instead of creating a custom value.
                    if (HasDefaultValue && _EditContent == DefaultValue.DisplayData.DisplayString)
                    {
                        SetDefaultValue();
                    }

                    // This comparison prevents a loop: a model change sets EditContent, and
                    // matching content does not write back to the model.
                    if (_data.UpdateOnContentChange && value != GetDisplayStringForValue(_dataBinding.CurrentValue))
                    {
                        UpdateDataModelWithContent();
                    }

                    OnPropertyChanged("EditContent");
                }
            }
        }

        /// <summary>
        /// What is the default value for this tile?
        /// </summary>
        public OptionData DefaultValue
        {
            get
            {
                return _DefaultValue;
            }
            set
            {
                if (_DefaultValue != value)
                {
                    _DefaultValue = value;
                    OnPropertyChanged("DefaultValue");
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
                    // The optional or required secondary label tracks IsRequired, so it is
                    // recomputed before the change notification.
                    UpdateSecondaryLabel();
                    OnPropertyChanged("IsRequired");
                }
            }
        }

        /// <summary>
        /// Handles the user interface elements for this tile
        /// </summary>
        public void BuildUI()
        {
            // If we have a default value then show it to the user when they click on the menu
            if (_data.DefaultValue != null)
            {
                if (_data.DefaultValue.DisplayData != null)
                {
                    _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.DefaultValue.DisplayData);
                        
                    if (_data.DefaultValue.ValueEnum != ValueEnum.CUSTOM)
                    {
                        // Store the default value in our format so that if we need to set the value to default all we need to do is provide
                        // it the format of the feature it is destined for
                        _defaultValueEnum = _dataBinding.SetValue(_data.DefaultValue.DisplayData.DisplayString);

                        DefaultValue.DisplayData = new StringData(GetDisplayStringForValue(_defaultValueEnum), StringRequest.BASE_STRING, false);
                    }
                    else
                    {
                        _defaultValueEnum       = ValueEnum.CUSTOM;
                        DefaultValue.DisplayData = _data.DefaultValue.DisplayData;
                    }

                    HasDefaultValue = true;
                    _viewModelServices.GetStringRequestManager().UpdateDisplayString(DefaultValue.DisplayData);
                }
            }

            // HasDefaultValue is true only when the default has display data. Without it, the
            // template has no menu.
            if (HasDefaultValue)
            {
                // If this tile has a default value, build the text box with the default value menu item. 
                _textBoxControl = new VDTextEditWithMenuTemplate();
                ((VDTextEditWithMenuTemplate)_textBoxControl).DefaultValueMenuItem.Click += new RoutedEventHandler(DefaultValueMenuItem_Click);
            }
            else
            {
                // Otherwise build the text box without the default value menu item. 
                _textBoxControl = new VDTextEditTemplate();
            }

            _textBoxControl.DataContext             = this;
            _textBoxControl.ValidCharacters         = _dataBinding.SupportedCharacters;

            // When the feature reports no character set, the molecule's fallback set is used.
            if (_textBoxControl.ValidCharacters == null)
            {
                _textBoxControl.ValidCharacters     = _data.DefaultSupportedChars;
            }

            // Set the Label and Secondary Label from molecule data
            if (_data.Label != null)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label);
                Label = _data.Label.DisplayString;
            }

            // UpdateSecondaryLabel runs first. Only when it does not handle the label is the
            // molecule's own string used.
            if (_data.SecondaryLabel != null && !UpdateSecondaryLabel()) // Don't update if it's already filled
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.SecondaryLabel);
                SecondaryLabel = _data.SecondaryLabel.DisplayString;
            }

            TextStyle = (Style)Application.Current.Resources[_data.Style];

            if (_data.VerticalSpacing != null)
            {
                VerticalSpacing = _data.VerticalSpacing;
            }

            // Gets the correct image for the button depending on the system color. 
            // Here we are taking advantage of the fact that our images have black arrows
            if (SystemParameters.HighContrast)
            {
                Color windowColor = SystemColors.WindowColor;
                if (windowColor.R != 255 || windowColor.G != 255 || windowColor.B != 255)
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

            _textBoxControl.PrimaryControl.LostFocus += new RoutedEventHandler(TextBox_LostFocus);

            // If the feature is enum custom and the default value exists, then use the default value
            if (_dataBinding.CurrentValue == ValueEnum.CUSTOM && _defaultValueEnum != ValueEnum.NONE)
            {
                SetDefaultValue();
            }

            // This runs after the template exists and after any default has been applied, so the
            // setter sees the final value.
            EditContent = GetDisplayStringForValue(_dataBinding.CurrentValue);

            _panel.Children.Add(_textBoxControl);
        }


        /// <summary>
        /// Data binding for the tile. Updates if the default value of the job ticket changes. 
        /// </summary>
        public void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "CurrentValue":
                {
                    EditContent = GetDisplayStringForValue(_dataBinding.CurrentValue);
                    break;
                }
            }
        }

        
        private void DefaultValueMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Default Value Menu is clicked
            SetDefaultValue();
        }
        
        /// <summary>
        /// Sets default values. 
        /// </summary>
        protected virtual void SetDefaultValue()
        {
            // Callers rely on this running before EditContent is set, so the display and the model
            // agree.
            _dataBinding.SetCurrentValue(_defaultValueEnum);

            // A custom default value is not marked as specified.
            if (_defaultValueEnum != ValueEnum.CUSTOM)
            {
                _dataBinding.SetIsSpecified(true);
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // If the textbox is focused and the content is not what the work flow model has,
            // then we need to update the workflow model so the model will display with the correct
            // values. 

            // Featured behavior when user has left the tile empty. Tile will be set back
            // to the default value. 
            if (EditContent == string.Empty && _defaultValueEnum != ValueEnum.NONE)
            {
                SetDefaultValue();
                EditContent = DefaultValue.DisplayData.DisplayString;
            }
            else if (EditContent != GetDisplayStringForValue(_dataBinding.CurrentValue))
            {
                UpdateDataModelWithContent();
            }
        }

        private string GetDisplayStringForValue(ValueEnum value)
        {
            // if the value is custom and we have a default value enum
            // then the value wants to be the default value string
            // this is because we don't want to let the default value be considered
            // "custom" in the edit box
            if (value == ValueEnum.CUSTOM && _defaultValueEnum == ValueEnum.CUSTOM)
            {
                return DefaultValue.DisplayData.DisplayString; 
            }

            // otherwise just reutrn the display string
            return _dataBinding.GetDisplayString(value);

        }

        /// <summary>
        /// Set the content supplied by the user as the user input will be shown
        /// on the UI
        /// </summary>
        private void UpdateDataModelWithContent()
        {
            // first loop over all of the supported options - if there is a match between the
            // display string of the supported option and the edit content
            // we want to use that option as the current value
            ValueEnum value = 0; 
            // The loop does not break, so if several options share the same display string, the
            // last one wins.
            foreach (ValueEnum supportedOption in _dataBinding.SupportedOptions)
            {
                if (GetDisplayStringForValue(supportedOption) == EditContent)
                {
                    value = supportedOption; 
                }
            }

            // if our value holder is still 0, we need to make it a custom value
            if (value == ValueEnum.NONE)
            {
                ValueEnum customValue = _dataBinding.SetValue(EditContent);

                // If we have a custom value, update our custom value with the 
                // new custom value enum
                _dataBinding.SetCurrentValue(customValue);

                
            }

            // otherwise the user has either entered a valid enum, or purposefully entered a special 
            // value
            else
            {
                _dataBinding.SetCurrentValue(value);
            }
        }

        private bool UpdateSecondaryLabel()
        {
            // This is the only label we will calculate the current value for right now. If a user changes the current
            // value of the secondary label we will stop calculating
            if (_data.SecondaryLabel != null && _data.SecondaryLabel.BaseString == "IDS_OPTIONAL_PARENS")
            {
                if (IsRequired == true)
                {
                    SecondaryLabel = TextResources.TextResources.IDS_REQUIRED_PARENS;
                }
                else
                {
                    SecondaryLabel = TextResources.TextResources.IDS_OPTIONAL_PARENS;
                }
                return true;
            }
            return false;
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel  = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (IsHidden)
            {
                _textBoxControl.Visibility = Visibility.Collapsed;
            }
            else
            {
                _textBoxControl.Visibility = Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            if (IsEnabled)
            {
                _textBoxControl.IsEnabled = true;
            }
            else
            {
                _textBoxControl.IsEnabled = false;
            }
        }

        #region IDataErrorInfo

        /// <summary>
        /// Interface implementation for IDataErrorInfo.  Only called when validation
        /// was requested for a tile.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Interface implementation for IDataErrorInfo.  Only called when validation
        /// was requested for a tile.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                CommandManager.InvalidateRequerySuggested(); // This makes sure buttons whose status depends on Run Validation get updated
                return GetValidationError(propertyName);
            }
        }
        /// <summary>
        /// Supports calling the IDataErrorInfo indexed [] operator in cases where the local
        /// error state is needed.  For runtime validation failure of user input (TextBoxes, etc.)
        /// the Visual Studio XAML framework will install an error template and set the state of
        /// the *control* to error and Run Validation buttons will not work.  To give the Run 
        /// Validation buttons (or similar checks) the ability to continue to function when
        /// user input has failed, we need to be able to check the state of the model and *not*
        /// set the control into error.  To accomplish that, the Run Validation button should call
        /// this method, which in turn can call the [] operator of the IDataErrorInfo interface.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private string GetValidationError(string propertyName)
        {
            string error = null;

            switch (propertyName)
            {
                case "EditContent":
                    _ = IsContentValid;
                    break;
            }
            return error;
        }

        /// <summary>
        /// Indicates whether or not the data in EditContent is valid.
        /// </summary>
        public bool IsContentValid
        {
            get
            {
                // If the tile is required and there is no edit content return false
                if (IsRequired && string.IsNullOrWhiteSpace(EditContent))
                {
                    return false;
                }

                if (_data.Validation == TextEditMoleculeData.ValidationType.NOT_EMPTY)
                {
                    // If this tile just requires content to be entered
                    // return true if the edit content is not empty
                    return !string.IsNullOrWhiteSpace(EditContent);
                }
                else if (_data.Validation == TextEditMoleculeData.ValidationType.NOT_SPECIAL_CHARS_ONLY)
                {
                    // If this tile requires special characters to be allowed only 
                    // - Only allow cirtain characters that would make sense for file names and file paths.
                    return ((string.IsNullOrWhiteSpace(EditContent) == false) && (EditContent.All(c => @"\/:*?“<>|;".Contains(c)) == false));
                }
                else if (_data.Validation == TextEditMoleculeData.ValidationType.USE_FEATURE_RANGE)
                {
                    // This tile requires the user to be in-range of a job ticket feature
                    // set on the molecule before allowing the next button to be pressed. 
                    // Validation occurs within the data binding.
                    // return true if the edit content is not empty. 
                    return (!string.IsNullOrWhiteSpace(EditContent));
                }
                else
                {
                    // if there is no validation return true.
                    return true;
                }
            }
        }
        #endregion
    }
}
