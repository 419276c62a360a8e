/*
 * Presents a numeric dimension as a spin box whose value, range and precision follow a units
 * option (meters or inches). It keeps the box, a range label and an optional specified checkbox in
 * step with a dimension binding. The constructor subscribes to both bindings and runs Initialize,
 * which derives the per-unit increments and calls UnitsChanged; BuildPresentation later creates
 * the template and wires the control events. Typed text flows through GetSpinValueFromTextBox into
 * the binding, and binding notifications flow back through SetCurrentValuesUsingBinding, which
 * clamps the value and snaps it to the increment. The _isInitializing and _isProcessingUnitsChange
 * flags stop programmatic text updates from being written back.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using static CoreInterop.DimensionClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using static ObbeNo.DataModelIdsClr;
using NumericUpDownTextBox = VoyagerDesktopUIServices.View.Controls.NumericUpDownTextBox;
using VoyagerDesktopUIServices.View.Templates;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Tile for one dimension feature; as a string-request listener it also gets callbacks that let
    /// the range label be reformatted when its text changes.
    /// </summary>
    internal class DimensionSpinTile : TileBase, IDimensionTile, IStringRequestListener
    {
        public DimensionSpinTile(DimensionMoleculeData data, DimensionFeatureDataBinding dataBinding, OptionFeatureDataBinding unitsBinding, IViewModelServices viewModelServices)
          : base(viewModelServices)
        {
            _data = data;
            _dataBinding = dataBinding;
            _unitsBinding = unitsBinding;
            _dataBinding.PropertyChanged += this.DataBinding_PropertyChanged;
            _unitsBinding.PropertyChanged += this.UnitsChanged;

            // Runs last because it reads _data and both bindings assigned above; a decimal-places
            // setting other than 0, 1 or 2 makes it throw ArgumentException from
            // CalculateIncrement.
            this.Initialize();
        }

        #region Public properties

        /// <summary>
        /// Value in the current units as last read from or written to the binding; unlike
        /// DisplayValue it is not snapped to the increment.
        /// </summary>
        private double _currentValue;
        public double CurrentValue 
        {
            get { return _currentValue; }
            set
            {
                if (_currentValue != value)
                {
                    _currentValue = value;
                    // Every change is pushed straight to the binding in the active units; if the
                    // binding answers with a CurrentValue notification,
                    // DataBinding_PropertyChanged reads it back, and the inequality check above
                    // keeps an unchanged value from being pushed again.
                    this._dataBinding.SetCurrentValue(_currentValue, this.GetUnitsAsUnitsEnumClr());
                    OnPropertyChanged("CurrentValue");
                }
            }
        }

        /// <summary>
        /// Value shown by the spin template; it is only set locally and never written to the
        /// binding.
        /// </summary>
        private double _displayValue;
        public double DisplayValue
        {
            get { return _displayValue; }
            set
            {
                if (_displayValue != value)
                {
                    _displayValue = value;
                    OnPropertyChanged("DisplayValue");
                }
            }
        }

        private bool _useDecimals;
        public bool UseDecimals
        {
            get { return _useDecimals; }
            private set
            {
                if (_useDecimals != value)
                {
                    _useDecimals = value;
                    OnPropertyChanged("UseDecimals");
                }
            }
        }

        private int _decimalPlaces;
        public int DecimalPlaces
        {
            get { return _decimalPlaces; }
            private set
            {
                if (_decimalPlaces != value)
                {
                    _decimalPlaces = value;
                    OnPropertyChanged("DecimalPlaces");
                }
            }
        }

        /// <summary>
        /// Assigned only from the increments that CalculateIncrement produced, so any assigned
        /// value is 1, 0.1 or 0.01; GetValueForDisplay divides by it.
        /// </summary>
        private double _decimalIncrement;
        public double DecimalIncrement
        {
            get { return _decimalIncrement; }
            private set
            {
                if (_decimalIncrement != value)
                {
                    _decimalIncrement = value;
                    OnPropertyChanged("DecimalIncrement");
                }
            }
        }


        /// <summary>
        /// Bounds come from SetSpinControlRange rounded to three decimals; they drive clamping in
        /// SetCurrentValuesUsingBinding, validation and the range label.
        /// </summary>
        private double _minValue;
        public double MinValue
        {
            get { return _minValue; }
            private set
            {
                if (_minValue != value)
                {
                    _minValue = value;
                    OnPropertyChanged("MinValue");
                }
            }
        }

       

        private double _maxValue;
        public double MaxValue
        {
            get { return _maxValue; }
            private set
            {
                if (_maxValue != value)
                {
                    _maxValue = value;
                    OnPropertyChanged("MaxValue");
                }
            }
        }
   

        /// <summary>
        /// Mirrors the binding's specified state; while it is false, typed text is not read into
        /// the value.
        /// </summary>
        protected bool _isSpecified;
        public bool IsSpecified
        {
            get { return _isSpecified; }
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
        /// Computed by UpdateControls from the specified state and, when there is no checkbox, from
        /// IsEnabled too; IsValid treats a disabled spin as valid.
        /// </summary>
        protected bool _isSpinEnabled = true;
        public bool IsSpinEnabled
        {
            get { return _isSpinEnabled; }
            protected set
            {
                if (_isSpinEnabled != value)
                {
                    _isSpinEnabled = value;
                    OnPropertyChanged("IsSpinEnabled");
                }
            }
        }

        protected bool _isControlEnabled = true;
        public bool IsControlEnabled
        {
            get { return _isControlEnabled; }
            protected set
            {
                if (_isControlEnabled != value)
                {
                    _isControlEnabled = value;
                    OnPropertyChanged("IsControlEnabled");
                    // IsEnabled is raised as well, so views bound to that name re-evaluate when
                    // this flag changes.
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        protected bool _isLabelEnabled = true;
        public bool IsLabelEnabled
        {
            get { return _isLabelEnabled; }
            protected set
            {
                if (_isLabelEnabled != value)
                {
                    _isLabelEnabled = value;
                    OnPropertyChanged("IsLabelEnabled");
                }
            }
        }

        /// <summary>
        /// Read from the molecule data on each access; it decides whether BuildUI wires the
        /// checkbox and which enablement rule UpdateControls applies.
        /// </summary>
        public bool ShowSpecifiedControl
        {
            get { return _data.ShowSpecifiedCheckbox; }
        }

        /// <summary>
        /// Set by UpdateControls to the specified or unspecified image; when the matching image is
        /// absent, the previous value is kept.
        /// </summary>
        private BitmapImage _controlImage;
        public BitmapImage ControlImage
        {
            get { return _controlImage; }
            protected set
            {
                if (_controlImage != value)
                {
                    _controlImage = value;
                    OnPropertyChanged("ControlImage");
                }
            }
        }

        public string Label
        {
            get;
            private set;
        }

        /// <summary>
        /// Formatted text holding the snapped minimum and maximum; its format is kept in
        /// _RangeLabelStringFormat so the text can be rebuilt when units change.
        /// </summary>
        private string _RangeLabel;
        public string RangeLabel
        {
            get { return _RangeLabel; }
            private set
            {
                if (_RangeLabel != value)
                {
                    _RangeLabel = value;
                    OnPropertyChanged("RangeLabel");
                }
            }
        }

        /// <summary>
        /// Left margin from the molecule data, set once in Initialize; top, right and bottom stay
        /// 0.
        /// </summary>
        private Thickness _OverRideMargin;
        public Thickness OverRideMargin
        {
            get { return this._OverRideMargin; }
            protected set
            {
                if (this._OverRideMargin != value)
                {
                    this._OverRideMargin = value;
                    this.OnPropertyChanged("OverRideMargin");
                }
            }
        }

        /// <summary>
        /// Inclusive range check: with MinValue 0.5 and MaxValue 14, both 0.5 and 14 are acceptable
        /// and 14.1 is not.
        /// </summary>
        public bool IsCurrentValueAcceptable
        {
            get
            {
                return this.ValidateCurrentValue(this.CurrentValue);
            }
        }

        #endregion

        #region Public functions
        /// <summary>
        /// Must run after _panel is set, which BuildPresentation does; the flag raised here makes
        /// the TextChanged fired by assigning spin.Text below skip writing back to the binding.
        /// </summary>
        public void BuildUI()
        {
            _isInitializing = true;

            // Create UI
            VDDimensionSpinTemplate t1 = new VDDimensionSpinTemplate();
            t1.DataContext = this;

            spin = t1.TemplateSpin;
            _label = t1.Label;
            // Every text edit, typed or programmatic, reaches GetSpinValueFromTextBox, which tells
            // the two apart only by the flags.
            spin.TextChanged += spin_TextChanged;
            spin.LostFocus += spin_LostFocus;

            // limit the length of the input text
            spin.MaxLength = 6;

            if (_data.VerticalSpacing != null)
            {
                this.VerticalSpacing = _data.VerticalSpacing;
            }

            // Without label text, the template label is collapsed and Label stays null.
            if (_data.Label.BaseString != null)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label);
                Label = _data.Label.DisplayString;
            }
            else
            {
                t1.Label.Visibility = Visibility.Collapsed;
            }

            if (_data.RangeLabel.BaseString != null)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.RangeLabel);
                // Passing the resolved text through GetRangeLabelDisplayString also stores it as
                // the format used for later refreshes.
                RangeLabel = GetRangeLabelDisplayString(_data.RangeLabel.DisplayString);
                t1.RangeLabel.Visibility = Visibility.Visible;

                // Only labels tied to a string request are registered; the manager then calls
                // ProcessStringRequestValueChanged with the new text.
                if (_data.RangeLabel.Request != StringRequest.NONE)
                {
                    _viewModelServices.GetStringRequestManager().RegisterStringRequestListener(_data.RangeLabel.Request, this);
                }
            }
            else
            {
                t1.RangeLabel.Visibility = Visibility.Collapsed;
            }

            // Clipboard copy and paste on the spin box are both cancelled through OnCancelCommand.
            DataObject.AddCopyingHandler(t1.Spin, OnCancelCommand);
            DataObject.AddPastingHandler(t1.Spin, OnCancelCommand);

            // Formats the snapped value with group separators and DecimalPlaces digits; for
            // example, 7.26 with one decimal place gives 73 divisions, about 7.3, shown as "7.3".
            spin.Text = GetValueForDisplay(CurrentValue).ToString("N" + DecimalPlaces.ToString());

            // The checkbox is wired only when it is shown; otherwise _checkBox stays null.
            if (ShowSpecifiedControl)
            {
                this._checkBox = t1.CheckBox;
                _checkBox.Checked += _checkBox_Checked;
                _checkBox.Unchecked += _checkBox_Unchecked;
            }

            _panel.Children.Add(t1);
            _isInitializing = false;
        }       

        private void spin_LostFocus(object sender, RoutedEventArgs e)
        {

        }

        private void spin_TextChanged(object sender, TextChangedEventArgs e)
        {
            GetSpinValueFromTextBox();
        }

        private void GetSpinValueFromTextBox()
        {
            {
                // The raw text is attached to an execution context around the read.
                using(new ObrefenExecutionContext("{0}", spin.Text))
                // if initialization is not still running and feature is specified then read the input string.
                if (!_isProcessingUnitsChange && !_isInitializing)
                {
                    // While the feature is unspecified, typed text is discarded and the binding is
                    // left untouched.
                    if(IsSpecified)
                    {
                        double textValue;
                        // Text that does not parse, such as "" or "-", leaves textValue at 0, so 0
                        // is written as the current value.
                        Double.TryParse(spin.Text, out textValue);
                        // The flag tells SetCurrentValuesUsingBinding, if it is reached through a
                        // binding notification during these two writes, to keep the typed text as
                        // DisplayValue instead of the snapped value.
                        this._isProcessingSpinTextChange = true;
                        // CurrentValue receives the unsnapped number and pushes it; the next lines
                        // then push the value snapped to the increment, so 2.57 with increment 0.1
                        // becomes 2.6.
                        this.CurrentValue = textValue;
                        double newValue = this.GetValueForDisplay(textValue);
                        this._dataBinding.SetCurrentValue(newValue, this.GetUnitsAsUnitsEnumClr());
                        this._isProcessingSpinTextChange = false;
                    }
                }
            }
        }


        /// <summary>
        /// Reacts only to CurrentValue and DimensionRange notifications; other property names are
        /// ignored.
        /// </summary>
        public void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue")
            {                
                ProcessCurrentValueChange();
            }
            else if (e.PropertyName == "DimensionRange")
            {
                _isInitializing = true;
                this.SetSpinControlRange();
                _isInitializing = false;
            }
        }

        /// <summary>
        /// Called with null arguments from Initialize as well as from the units binding, so it must
        /// not use sender or e.
        /// </summary>
        public void UnitsChanged(object sender, PropertyChangedEventArgs e)
        {            
            _isProcessingUnitsChange = true;

            // Decimal settings are set first because SetCurrentValuesUsingBinding and the range
            // label snap values through DecimalIncrement.
            switch(_unitsBinding.CurrentValue)
            {
                case ValueEnum.XCLValueMeters:
                    this.UseDecimals = _data.MetricDecimalPlaces > 0;
                    this.DecimalPlaces = _data.MetricDecimalPlaces;
                    this.DecimalIncrement = this._metricDecimalIncrement;
                    break;
                case ValueEnum.XCLValueInches:
                    this.UseDecimals = _data.EnglishDecimalPlaces > 0;
                    this.DecimalPlaces = _data.EnglishDecimalPlaces;
                    this.DecimalIncrement = this._englishDecimalIncrement;
                    break;
                default:
                    // For any other units the binding is reset to inches; the decimal settings are
                    // left unchanged in this pass.
                    ObrefenDebug.Assert( false, "Unknown units value: " + _unitsBinding.CurrentValue.ToString() + ". Resetting to inches." );
                    _unitsBinding.SetCurrentValue(ValueEnum.XCLValueInches);
                    break;
            };

            // The range is refreshed before the value, so clamping in SetCurrentValuesUsingBinding
            // uses bounds in the new units.
            this.SetSpinControlRange();            
            
            // Passing false makes DisplayValue come from the converted binding value rather than
            // from text typed in the old units.
            this.SetCurrentValuesUsingBinding( false );
            
            // Update range label with correct units
            if (this._RangeLabelStringFormat != null)
            {
                // Rebuilt only once a format has been stored by BuildUI or a string-request
                // callback; before BuildUI runs, this is skipped.
                this.RangeLabel = this.GetRangeLabelDisplayString(this._RangeLabelStringFormat);
            }

            this._isProcessingUnitsChange = false;    
        }

        #endregion

        /// <summary>
        /// Stores the panel that BuildUI adds the template to, then builds it.
        /// </summary>
        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        #region Private Methods

        /// <summary>
        /// Increments are computed before UnitsChanged, which copies one of them into
        /// DecimalIncrement.
        /// </summary>
        private void Initialize()
        {
            _englishDecimalIncrement = CalculateIncrement(_data.EnglishDecimalPlaces);
            _metricDecimalIncrement = CalculateIncrement(_data.MetricDecimalPlaces);

            // add override to handle left margin
            this.OverRideMargin = new Thickness(_data.LeftMargin, 0, 0, 0);

            UnitsChanged(null, null); //to force update of controls for the current units.
            // UpdateControls then sets the specified state, enablement and image from the binding.
            UpdateControls();
        }

        /// <summary>
        /// With the checkbox shown, the spin follows only the specified state and the label follows
        /// IsEnabled; without the checkbox, spin and label both need the value specified and the
        /// tile enabled.
        /// </summary>
        private void UpdateControls()
        {        
            if (ShowSpecifiedControl)
            {
                IsSpecified = _dataBinding.IsSpecified();
                IsSpinEnabled = IsSpecified;
                IsLabelEnabled = _data.ShowSpecifiedCheckbox ? IsEnabled : IsSpinEnabled;

                if (IsSpecified)
                {
                    if (_data.Image != null)
                    {
                        // Image paths are resolved by ImageData and loaded as relative URIs.
                        string path = ImageData.GetImagePath(_data.Image.Source);
                        BitmapImage controlImage = new BitmapImage(new System.Uri(path, System.UriKind.Relative));
                        ControlImage = controlImage;
                    }
                }
                else
                {
                    if (_data.UnspecifiedImage != null)
                    {
                        string path = ImageData.GetImagePath(_data.UnspecifiedImage.Source);
                        BitmapImage controlImage = new BitmapImage(new System.Uri(path, System.UriKind.Relative));
                        ControlImage = controlImage;
                    }
                }
            }
            else
            {
                IsSpecified = _dataBinding.IsSpecified();
                IsSpinEnabled = IsSpecified && IsEnabled;
                IsLabelEnabled = IsSpinEnabled;

                if (_data.Image != null)
                {
                    string path = ImageData.GetImagePath(_data.Image.Source);
                    BitmapImage controlImage = new BitmapImage(new System.Uri(path, System.UriKind.Relative));
                    ControlImage = controlImage;
                }
            }
        }

        private void ProcessCurrentValueChange()
        {
            // Binding-driven changes pass true so text the user is typing stays on screen, then
            // enablement and image are refreshed.
            SetCurrentValuesUsingBinding(true);
            UpdateControls();
        }

        /// <summary>
        /// A disabled spin or a disabled tile never blocks validity; otherwise the value must lie
        /// within MinValue to MaxValue.
        /// </summary>
        public override bool IsValid()
        {
            if (!IsSpinEnabled)
            {
                return true;
            }

            if (!IsEnabled)
            {
                return true;
            }

            return IsCurrentValueAcceptable;
        }
        
        /// <summary>
        /// Snaps to the nearest multiple of DecimalIncrement: 7.26 / 0.1 = 72.6, rounded to 73,
        /// gives about 7.3; Convert.ToInt32 rounds exact halves to the even count, and a quotient
        /// beyond the Int32 range throws OverflowException.
        /// </summary>
        private double GetValueForDisplay(double value)
        {
            int numberOfDivisions = Convert.ToInt32(value / DecimalIncrement);
            double result = numberOfDivisions * DecimalIncrement;            
            return result;
        }

        /// <summary>
        /// Reads the value for the active units at those units' decimal places, clamps it and sets
        /// DisplayValue; the flag says whether typed text may be kept.
        /// </summary>
        private void SetCurrentValuesUsingBinding( bool readValueFromSpinIfPresent )
        {
            switch ( this._unitsBinding.CurrentValue )
            {
                case ValueEnum.XCLValueMeters:
                    this.CurrentValue = this._dataBinding.GetCurrentValue(GetUnitsAsUnitsEnumClr(), (uint)_data.MetricDecimalPlaces);                   
                    break;
                case ValueEnum.XCLValueInches:
                    this.CurrentValue = this._dataBinding.GetCurrentValue(GetUnitsAsUnitsEnumClr(), (uint)_data.EnglishDecimalPlaces);
                    // In inches, the binding's own min/max flags replace the converted value with
                    // the rounded bounds, so a boundary shows exactly as MinValue or MaxValue.
                    if ( this._dataBinding.IsCurrentValueMaxValue() )
                    {
                        this.CurrentValue = this.MaxValue;
                    }
                    else if ( this._dataBinding.IsCurrentValueMinValue() )
                    {
                        this.CurrentValue = this.MinValue;
                    }
                    break;
                default:
                    throw new ArgumentException();
            }

            // make sure current value is within range. otherwise, make it min/max value.
            if (this._currentValue > MaxValue)
            {
                // Clamping goes through the CurrentValue setter, so the clamped value is also
                // written back; a read of 14.2 with MaxValue 14 stores and pushes 14.
                CurrentValue = MaxValue;
            }
            else if (this._currentValue < MinValue)
            {
                CurrentValue = MinValue;
            }
                            
            double typedValue;
            // Typed text is kept only during a spin text change, and empty or lone-minus text is
            // excluded as incomplete input; typing 2.57 with increment 0.1 keeps 2.57 shown
            // instead of 2.6.
            if (readValueFromSpinIfPresent && this.spin != null && this.spin.Text != "" && this.spin.Text != "-" && this._isProcessingSpinTextChange && double.TryParse(this.spin.Text, out typedValue))
            {
                // user had entered some value and the change came from user. just keep that value instead of resetting.
                this.DisplayValue = typedValue;
            }
            else
            {
                DisplayValue = GetValueForDisplay( this.CurrentValue );
            }
        }

        /// <summary>
        /// Maps 0, 1 or 2 decimal places to 1, 0.1 or 0.01; any other count throws
        /// ArgumentException, which Initialize lets escape from the constructor.
        /// </summary>
        private double CalculateIncrement(int decimalPlaces)
        {
            switch (decimalPlaces)
            {
                case 0:
                    return 1.0;
                case 1:
                    return 0.1;
                case 2:
                    return 0.01;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Both unit branches ask the binding for its range at those units' decimal places, taking
        /// Item1 as minimum and Item2 as maximum; other units throw.
        /// </summary>
        private void SetSpinControlRange()
        {
            if (_unitsBinding.CurrentValue == ValueEnum.XCLValueMeters)
            {
                Tuple<double, double> range = _dataBinding.GetRange(this.GetUnitsAsUnitsEnumClr(), (uint)_data.MetricDecimalPlaces);
                //By calling Math.Round in next line, we will get a double value without corruption, it's a workaround for double issue on windows                
                MinValue = Math.Round(range.Item1, 3);
                MaxValue = Math.Round(range.Item2, 3);
            }
            else if (_unitsBinding.CurrentValue == ValueEnum.XCLValueInches)
            {
                Tuple<double, double> range = _dataBinding.GetRange(this.GetUnitsAsUnitsEnumClr(), (uint)_data.EnglishDecimalPlaces);
                //By calling Math.Round in next line, we will get a double value without corruption, it's a workaround for double issue on windows                
                MinValue = Math.Round(range.Item1, 3);
                MaxValue = Math.Round(range.Item2, 3);
            }
            else
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Cancelling the command blocks the clipboard operation on the spin box.
        /// </summary>
        private void OnCancelCommand(object sender, DataObjectEventArgs e)
        {
            e.CancelCommand();
        }

        /// <summary>
        /// Maps the option value to the interop units enum passed to every binding call; other
        /// values throw ArgumentException.
        /// </summary>
        private UnitsEnumClr GetUnitsAsUnitsEnumClr()
        {
            switch(_unitsBinding.CurrentValue)
            {
                case ValueEnum.XCLValueMeters:
                    return UnitsEnumClr.Meters;                        
                case ValueEnum.XCLValueInches:
                    return UnitsEnumClr.Inches;
                default:
                    break;
            }
            throw new ArgumentException();
        }

        private void _checkBox_Checked(object sender, RoutedEventArgs e)
        {
            // Marks the feature specified and recomputes enablement and image; the context uses
            // empty strings when the label or value feature is null.
            using(new ObrefenExecutionContext("{0} <specified> for {1}", _data.Label != null ? _data.Label.DebugDisplayString : "", _data.ValueFeature != null ? _data.ValueFeature.DisplayString : ""))
            {
                _dataBinding.SetIsSpecified(true);
                UpdateControls();
            }
        }

        private void _checkBox_Unchecked(object sender, RoutedEventArgs e)
        {
           using(new ObrefenExecutionContext("{0} <unspecified> for {1}", _data.Label != null ? _data.Label.DebugDisplayString : "", _data.ValueFeature != null ? _data.ValueFeature.DisplayString : ""))
           {
                // Same as the checked handler, with the specified state cleared.
                _dataBinding.SetIsSpecified(false);
                UpdateControls();
           }
        }

        /// <summary>
        /// Stores formatString before formatting so UnitsChanged can rebuild the label; {0} gets
        /// the snapped minimum and {1} the snapped maximum, so "({0} - {1})" with bounds 2 and 20
        /// and increment 1 gives "(2 - 20)".
        /// </summary>
        private string GetRangeLabelDisplayString(string formatString)
        {
            this._RangeLabelStringFormat = formatString;
            return string.Format(formatString, this.GetValueForDisplay(this.MinValue), this.GetValueForDisplay(this.MaxValue));
        }

        private bool ValidateCurrentValue(double value)
        {
            if (value > MaxValue || value < MinValue)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Uses spin and _label created in BuildUI; the visibility of the checkbox and the range
        /// label is not changed here.
        /// </summary>
        protected override void ProcessIsHiddenChanged()
        {
            if (this.IsHidden)
            {
                this.spin.Visibility = System.Windows.Visibility.Collapsed;
                this._label.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                this.spin.Visibility = System.Windows.Visibility.Visible;
                this._label.Visibility = System.Windows.Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            // Enablement of spin and label depends on IsEnabled, so it is recomputed.
            UpdateControls();
        }

        /// <summary>
        /// String-request callback: the new text becomes the stored range-label format and is
        /// formatted with the current bounds.
        /// </summary>
        public void ProcessStringRequestValueChanged(StringRequest request, string displayString)
        {
            this.RangeLabel = GetRangeLabelDisplayString(displayString);
        }
        #endregion

        #region Private variables

        private DimensionMoleculeData _data;

        private DimensionFeatureDataBinding _dataBinding;
        private OptionFeatureDataBinding _unitsBinding;

        /// <summary>
        /// Created in BuildUI and null until then.
        /// </summary>
        private NumericUpDownTextBox spin;
        private CheckBox _checkBox;
        private TextBlock _label;

        // decimal increment to use for possible decimal numbers
        // these are calculated in Initialize method and does not have to be computed everytime.
        private double _englishDecimalIncrement;
        private double _metricDecimalIncrement;

        /// <summary>
        /// Set during UnitsChanged so that text changes made then are not read back as typed input.
        /// </summary>
        private bool _isProcessingUnitsChange;
        private bool _isInitializing;
        /// <summary>
        /// True only while GetSpinValueFromTextBox writes a typed value, which lets
        /// SetCurrentValuesUsingBinding keep the text as shown.
        /// </summary>
        private bool _isProcessingSpinTextChange;

        /// <summary>
        /// Last range-label format, stored by BuildUI or a string-request callback; null until one
        /// is stored.
        /// </summary>
        private string _RangeLabelStringFormat;

        #endregion
    }
}
