/*
 * Presents an option feature as a combo box with a check box. Unchecking sets the binding to
 * DeliveryOptions_Unspecified, and checking restores a real value. IsSupported, called for each
 * option, keeps the Unspecified option out of the list and stores it for its image. It also
 * records the default option as the fallback value to restore. _previouslySelectedValue tracks the
 * last value other than Unspecified, so re-checking brings back the earlier choice. UpdateControls
 * derives IsSpecified, IsComboEnabled and SelectedImage from the binding's current value. It runs
 * in the constructor and again after each value change or check-box event.
 */
using System;
using System.Xml.Linq;
using System.Xml.XPath;
using ObbeNo;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Molecules;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Utility;
using System.Windows;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.View;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Creates Tile with ComboBox which has radio button
    /// </summary>
    class CheckedComboBoxTile : ComboTileBase
    {
        #region Fields
        private BitmapImage _selectedImage;
        /// <summary>
        /// Starts as true, but the UpdateControls call in the constructor immediately sets it from
        /// the binding's current value.
        /// </summary>
        protected bool _isSpecified = true;
        protected bool _isComboEnabled = true;
        VDCheckedComboBoxTemplate _comboMoleculeControl;
        /// <summary>
        /// Set only when IsSupported is given the Unspecified option. Until then it stays null, and
        /// no image is shown for the unspecified state.
        /// </summary>
        private OptionData _unspecifiedOptionData = null;
        private CheckBox _checkBox;
        /// <summary>
        /// The value restored when the box is checked and nothing is selected in the combo. It is
        /// seeded by the default option in IsSupported and updated on each change to a value other
        /// than Unspecified.
        /// </summary>
        ValueEnum? _previouslySelectedValue = null;
        #endregion
        #region Constructor
   
          /// <summary>
          /// Constructor of Class
          /// </summary>
        public CheckedComboBoxTile(OptionMoleculeData data, OptionFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
          : base(data, dataBinding, viewModelServices)
        {
            // Runs before BuildUI, so the flags and image reflect the binding before any control
            // exists.
            UpdateControls();
        }

        #endregion
        #region Properties

        public BitmapImage SelectedImage
        {
            get
            {
                return _selectedImage;
            }
            protected set
            {
                // Raises a notification only when the reference changes. UpdateControls creates a
                // new BitmapImage each time, so every image update notifies.
                if (_selectedImage != value)
                {
                    _selectedImage = value;
                    OnPropertyChanged("SelectedImage");
                }
            }
        }

        /// <summary>
        /// Gets flag as to whether a specific value has been chosen or not
        /// </summary>
        public bool IsSpecified
        {
            get
            {
                return _isSpecified;
            }
            set
            {
                if (_isSpecified != value)
                {
                    _isSpecified = value;
                    OnPropertyChanged("IsSpecified");
                }
            }
        }

        /// <summary>
        /// Gets flag as to whether the change button should be enabled or not
        /// </summary>
        public bool IsComboEnabled
        {
            get
            {
                return _isComboEnabled;
            }
            protected set
            {
                if (_isComboEnabled != value)
                {
                    _isComboEnabled = value;
                    OnPropertyChanged("IsComboEnabled");
                }
            }
        }
        #endregion
        #region public Methods

        /// <summary>
        /// Builds the UI component for the Tile
        /// </summary>
        public override void BuildUI()
        {

            // The template's combo box, check box and their handlers are set up, and _userControl
            // is assigned, before base.BuildUI runs.
            _comboMoleculeControl = new VDCheckedComboBoxTemplate();
            _userControl = _comboMoleculeControl;
            _comboMoleculeControl.DataContext = this;
            _comboBox = _comboMoleculeControl.ComboBox;
            _comboBox.SelectionChanged += comboBox_SelectionChanged;
            _checkBox = _comboMoleculeControl.CheckBox;
            _checkBox.Checked += _checkBox_Checked;
            _checkBox.Unchecked += _checkBox_Unchecked;


            base.BuildUI();
        }
        #endregion

        #region private Methods
        /// <summary>
        /// Determines whether the value in the option is supported or not
        /// </summary>
        protected override bool IsSupported(Obrefen.Printers.Extensions.Common.Data.OptionData option)
        {
            // Unspecified is never offered as a list entry, even when the binding supports it; it
            // is kept aside for its image instead. The default option is recorded as the previous
            // value whether or not it is supported.
            bool retVal = _dataBinding.IsValueSupported(option.ValueEnum) && option.ValueEnum != ValueEnum.DeliveryOptions_Unspecified;
            if (option.ValueEnum == ValueEnum.DeliveryOptions_Unspecified)
            {
                _unspecifiedOptionData = option;
            }

            if (option.IsDefaultValue)
            {
                _previouslySelectedValue = option.ValueEnum;
            }
            return retVal;
        }

        /// <summary>
        /// Override to handle changes to the data binding values
        /// </summary>
        protected override void HandleCurrentValueChange()
        {
            // Unspecified never overwrites the remembered value. So unchecking and then checking
            // again restores the last real choice instead of Unspecified.
            if (_currentSelectedItem != null && _currentSelectedItem.Data.ValueEnum != ValueEnum.DeliveryOptions_Unspecified)
            {
                _previouslySelectedValue = _currentSelectedItem.Data.ValueEnum;
            }
            UpdateControls();
        }

        /// <summary>
        /// Updates the tile displays and controls
        /// </summary>
        private void UpdateControls()
        {
            // The combo box is enabled exactly when the current value is anything other than
            // Unspecified.
            IsSpecified = _dataBinding.CurrentValue != ValueEnum.DeliveryOptions_Unspecified;
            IsComboEnabled = IsSpecified;
            if (IsSpecified)
            {
                OptionItem currentlySelectedItem = GetCurrentValueAsItemInCollection();

                // Assumes that whenever a value is specified, it has a matching item in the combo
                // collection.
                ObrefenDebug.Assert(currentlySelectedItem != null);

                // When the current item has no image, SelectedImage keeps whatever image it had
                // before.
                if (currentlySelectedItem.Data.Image != null)
                {
                    string selectedImagePath = ImageData.GetImagePath(currentlySelectedItem.Data.Image.Source);
                    BitmapImage selectedImage = new BitmapImage(new Uri(selectedImagePath, UriKind.Relative));
                    SelectedImage = selectedImage;
                }
            }
            else if (_unspecifiedOptionData != null && _unspecifiedOptionData.Image != null)
            {
                // This branch only runs if the unspecified option passed through IsSupported and
                // has an image.
                string selectedImagePath = ImageData.GetImagePath(_unspecifiedOptionData.Image.Source);
                BitmapImage selectedImage = new BitmapImage(new Uri(selectedImagePath, UriKind.Relative));
                SelectedImage = selectedImage;
            }
        }


        /// <summary>
        /// Updates check box setting the data binding current value to the currently selected item
        /// </summary>
        void _checkBox_Checked(object sender, RoutedEventArgs e)
        {
            // The execution context records a debug description: the label, then the value name,
            // then the feature. The value name comes from the current item, or else the previous
            // value, or else the text "<enabled>".
            using (new ObrefenExecutionContext(ExecutionContextEnum.ECDebugPackocurrentValue, "{0} {1} for {2}", _moleculeData.Label != null ? _moleculeData.Label.DebugDisplayString : "", _currentSelectedItem != null ? CoreInterop.ValueIdClr.GetDisplayStringFromValueEnum(_currentSelectedItem.Data.ValueEnum) : _previouslySelectedValue != null ? CoreInterop.ValueIdClr.GetDisplayStringFromValueEnum((ValueEnum)_previouslySelectedValue) : "<enabled>", _moleculeData.Feature != null ? _moleculeData.Feature.DisplayString : ""))
            {
                // Uses the combo's selected item if there is one; otherwise it restores the
                // remembered value. If neither exists, the binding is left at Unspecified and only
                // the combo box is enabled, so the user can pick a value.
                if (_currentSelectedItem != null)
                {
                    _dataBinding.SetCurrentValue(_currentSelectedItem.Data.ValueEnum);
                    UpdateControls();
                }
                else
                {
                    if (_previouslySelectedValue != null)
                    {
                        _dataBinding.SetCurrentValue((ValueEnum)_previouslySelectedValue);
                        UpdateControls();
                    }
                    IsComboEnabled = true;
                }
            }
        }

        /// <summary>
        /// Updates check box setting the data binding current value to ValueEnum.DeliveryOptions_Unspecified
        /// </summary>
        void _checkBox_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.ECDebugPackocurrentValue, "{0} {1} for {2}", _moleculeData.Label != null ? _moleculeData.Label.DebugDisplayString : "", CoreInterop.ValueIdClr.GetDisplayStringFromValueEnum(ValueEnum.DeliveryOptions_Unspecified), _moleculeData.Feature != null ? _moleculeData.Feature.DisplayString : ""))
            {
                // After Unspecified is set, UpdateControls disables the combo box and, if
                // available, shows the unspecified option's image.
                _dataBinding.SetCurrentValue(ValueEnum.DeliveryOptions_Unspecified);
                UpdateControls();
            }
        }

        #endregion
    }
}
