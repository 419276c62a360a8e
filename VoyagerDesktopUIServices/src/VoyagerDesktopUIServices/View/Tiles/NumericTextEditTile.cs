using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.View.Templates;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Numeric entry tile bound to an integer feature. The feature range (Item1 is the minimum,
    /// Item2 the maximum) drives the text box limits, the label text and the validation.
    /// </summary>
    class NumericTextEditTile : TileBase, ITextEditTile, IDataErrorInfo
    {
        private OptionData _DefaultValue = new OptionData();
        private string _EditContent;

        private bool _isRequired;

        private TextEditMoleculeData            _data;
        private IntegerFeatureDataBinding       _dataBinding;

        private TextEditTemplateBase            _textBoxControl;


        /// <summary>
        /// Tile for users to enter numeric text input. 
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dataBinding"></param>
        /// <param name="viewModelServices"></param>
        public NumericTextEditTile(TextEditMoleculeData data, IntegerFeatureDataBinding dataBinding, IViewModelServices viewModelServices) : base(viewModelServices)
        {
            // Store the data
            _data                       = data;
            _dataBinding                = dataBinding;
            // The handler is attached before the UI is built, so a CurrentValue change can reach
            // EditContent at any time after construction.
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
                    // The range maximum is used as a character count here. For example, a range of
                    // 1..999 with this flag set allows up to 999 characters, not 3.
                    MaxTextLength = _dataBinding.Range.Item2;
                }
                else
                {
                    MaxTextLength = _data.DefaultMaxChars;
                }
            }
        }

        /// <summary>
        /// Label for the custom value field
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// The label for the secondary (optional) field.
        /// </summary>
        public string SecondaryLabel { get; set; }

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

        /// <summary>
        /// When there's no default value, a default message is displayed. 
        /// </summary>
        public string DefaultMessage { get; private set; }

        /// <summary>
        /// What the user has entered into the tile. 
        /// </summary>
        public string EditContent
        {
            get { return _EditContent;}

            set
            {
                // Setting an empty string is never pushed to the model, so clearing the box leaves
                // the previous CurrentValue in the binding until LostFocus unsets it.
                if (_EditContent != value && value != string.Empty)
                {
                    _EditContent = value;

                    // Text that does not parse as an int, such as the default message, is stored
                    // for display but the model is left unchanged and no change notification is
                    // raised.
                    if (int.TryParse(_EditContent, out int number))
                    {
                        _dataBinding.CurrentValue = number;
                        OnPropertyChanged("EditContent");
                    }
                }
                else if (_EditContent != value)
                {
                    // Only the empty value reaches this branch, and it is stored without a change
                    // notification.
                    _EditContent = value;
                }
            }
        }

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
                    OnPropertyChanged("IsRequired");
                }
            }
        }

        /// <summary>
        /// Handles the user interface elements for this tile
        /// </summary>
        public void BuildUI()
        {
            // HasDefaultValue must be set before the template is chosen, because only the menu
            // template has DefaultValueMenuItem.
            HasDefaultValue = _data.HasDefaultValue;
            if (HasDefaultValue)
            {
                // If this tile has a default value, build the text box with the default value menu item. 
                _textBoxControl = new VDTextEditWithMenuTemplate();
                ((VDTextEditWithMenuTemplate)_textBoxControl).DefaultValueMenuItem.Click += new RoutedEventHandler(DefaultValueMenuItem_Click);
            }
            else
            {
                // Otherwise build the text box without the default value menu item. 
                _textBoxControl                 = new VDTextEditTemplate();
            }

            // These settings are assigned after the template is chosen, because either template
            // can be created and both need them.
            _textBoxControl.DataContext         = this;
            _textBoxControl.IsNumbersOnly       = true;
            _textBoxControl.MinValue            = _dataBinding.Range.Item1;
            _textBoxControl.MaxValue            = _dataBinding.Range.Item2;
            _textBoxControl.ValidCharacters     = "0123456789";

            // Label for the numeric field (initialized with Min-Max values).
            if (_data.Label != null)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label);
                // The label format string may use {0} for the minimum and {1} for the maximum. For
                // example, "Enter {0}-{1}" with a range of 1..99 gives "Enter 1-99".
                Label = string.Format(_data.Label.DisplayString, _dataBinding.Range.Item1, _dataBinding.Range.Item2);
            }

            // Label for the secondary field (initialized with Min-Max values)
            if (_data.SecondaryLabel != null)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.SecondaryLabel);
                SecondaryLabel = string.Format(_data.SecondaryLabel.DisplayString, _dataBinding.Range.Item1, _dataBinding.Range.Item2);
            }

            // If the job ticket already has a value, display it.
            if (_dataBinding.IsSpecified())
            {
                // This assignment goes through the EditContent setter, so a numeric value is
                // written back to the binding as well as shown.
                EditContent = _dataBinding.CurrentValue.ToString();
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
                // Any high-contrast window colour other than pure white gets the white arrow
                // image, so the arrow stays visible on a dark background.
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

            // Default Value and Message
            if (HasDefaultValue)
            {
                if (_data.DefaultValue != null && _data.DefaultValue.DisplayData != null)
                {
                    _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.DefaultValue.DisplayData);

                    // The same display data object is shared with the molecule data and is
                    // refreshed twice through the string manager.
                    DefaultValue.DisplayData = _data.DefaultValue.DisplayData;
                    _viewModelServices.GetStringRequestManager().UpdateDisplayString(DefaultValue.DisplayData);

                    //Populate the text block
                    _textBoxControl.DefaultValue = DefaultValue.DisplayData.DisplayString;
                }
            }
            else
            {
                if (_data.DefaultValue != null && _data.DefaultValue.DisplayData != null)
                {
                    // If there's no default value, then show the default message.
                    _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.DefaultValue.DisplayData);
                    DefaultMessage = _data.DefaultValue.DisplayData.DisplayString;

                    //Populate the text block
                    _textBoxControl.DefaultValue = DefaultMessage;

                    // When no value has been loaded, the default message becomes the content.
                    // Because it does not parse as an int, the model is not touched.
                    if (EditContent == null)
                    {
                        EditContent = DefaultMessage;
                    }
                }
            }

            // The LostFocus handler is attached last, once the template and its text box exist.
            _textBoxControl.TextBoxControl.LostFocus += new RoutedEventHandler(TextBox_LostFocus);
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
                    if (_dataBinding.IsSpecified())
                    {
                        // An unspecified binding leaves the text as it is, so an unset value never
                        // overwrites what the user has typed.
                        EditContent = _dataBinding.CurrentValue.ToString(); 
                    }
                    break;
                }
            }
        }

        
        private void DefaultValueMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Default Value Menu is clicked
            if (int.TryParse(DefaultValue.DisplayData.DisplayString, out int parsedData))
            {
                _dataBinding.CurrentValue = parsedData;
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // If user clicked out or hit the enter key, then
            // set the default message if the user left the textbox empty.
            if (EditContent == string.Empty && DefaultMessage != string.Empty)
            {
                _textBoxControl.TextBoxControl.Text = DefaultMessage;
            }

            // If the user cleared out the tile then the model needs to be unset.
            if (EditContent == null || EditContent == string.Empty)
            {
                // An empty or null box unsets the feature, so no stale number stays specified.
                _dataBinding.SetIsSpecified(false);
            }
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
                    // The validity result is discarded, so this indexer always returns null and
                    // never puts the control into an error state. Callers read IsContentValid
                    // directly.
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

                // In every branch below, content equal to the default value's display string
                // counts as invalid, so the user must enter something other than the default.
                if (_data.Validation == TextEditMoleculeData.ValidationType.NOT_EMPTY)
                {
                    // If this tile just requires content to be entered
                    // return true if the edit content is not empty and
                    // either there's no default value,
                    // or the edit content is not the same as the Default Value.
                    return !string.IsNullOrWhiteSpace(EditContent) && !(_data.DefaultValue != null && EditContent.Equals(_data.DefaultValue.DisplayData.DisplayString));  
                }
                else if (_data.Validation == TextEditMoleculeData.ValidationType.NOT_SPECIAL_CHARS_ONLY)
                {
                    // This tile requires being at least as long as the minimum value.
                    // return true if the edit content length is equal or more than the minimum value
                    // and the edit content is not empty and
                    // either there's no default value,
                    // or the edit content is not the same as the Default Value.
                    return !string.IsNullOrWhiteSpace(EditContent)
                            && EditContent.Length   >= _dataBinding.Range.Item1
                            && !(_data.DefaultValue != null && EditContent.Equals(_data.DefaultValue.DisplayData.DisplayString));
                }
                else if (_data.Validation == TextEditMoleculeData.ValidationType.USE_FEATURE_RANGE)
                {
                    // parse the content into an integer
                    // This tile requires an in-range value before continuing
                    // return true if the parsed number is greater than or equal to the minimum value
                    // and less than or equal to the maximum value 
                    // and the edit content is not empty and
                    // either there's no default value,
                    // or the edit content is not the same as the Default Value.
                    uint.TryParse(EditContent, out uint parsedData);
                    return parsedData >= _dataBinding.Range.Item1
                            && parsedData <= _dataBinding.Range.Item2
                            && !string.IsNullOrWhiteSpace(EditContent)
                            && !(_data.DefaultValue != null && EditContent.Equals(_data.DefaultValue.DisplayData.DisplayString));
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
