/*
 * Builds a spin-box template for an integer feature and keeps its text, limits and enabled state
 * in step with the feature. The constructor subscribes to the binding. BuildPresentation then
 * builds the labels, the optional specified check box and the spin box, and shows the value. Typed
 * text is checked and written in a transaction when the spin box loses focus, and the check box
 * writes the specified flag; both end by redrawing the text from the feature. MinValue is virtual
 * so a subclass can narrow the lower limit, and every use of the limits goes through it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Spin box for an integer feature, kept within the feature's range. Typed text is written on
    /// focus loss; the optional check box marks the value as specified or not.
    /// </summary>
    class SpinTile : TileBase, ISpinTile
    {
        protected SpinMoleculeData _data;
        protected IntegerFeatureDataBinding _dataBinding;
        protected VDSpinTemplate _control;
        /// <summary>
        /// Starts true; while it is false the spin box shows empty text instead of the value.
        /// </summary>
        private bool _isSynced = true;

        public SpinTile(SpinMoleculeData data, IntegerFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _data = data;
            _dataBinding = dataBinding;
            _dataBinding.PropertyChanged += DataBinding_PropertyChanged;

            if (data.VerticalSpacing != null)
            {
                VerticalSpacing = data.VerticalSpacing;
            }
        }

        /// <summary>
        /// Cleared while the value shown is not the feature's (the molecule's state says so).
        /// </summary>
        public bool IsSynced
        {
            get { return _isSynced; }
            set
            {
                if (_isSynced != value)
                {
                    _isSynced = value;
                    // Redraws only on an actual change; before BuildUI, UpdateText returns without
                    // effect.
                    UpdateText();
                }
            }
        }

        public virtual int MinValue
        {
            get { return _dataBinding.Range.Item1; }
        }

        public int MaxValue
        {
            get { return _dataBinding.Range.Item2; }
        }

        public void BuildUI()
        {
            _control = new VDSpinTemplate();
            _control.DataContext = this;
            _control.Margin = new Thickness(_data.LeftMargin, 0, _data.RightMargin, 0);

            SetLabel(_control.Label, _data.Label);
            if (_data.ShowRangeLabel && _data.RangeLabel != null)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.RangeLabel);
                // The range format gets the limits as {0} and {1}; for example, "{0} - {1}" with 1
                // and 999 reads "1 - 999".
                _control.RangeLabel.Text = string.Format(_data.RangeLabel.DisplayString, MinValue, MaxValue);
            }
            else
            {
                _control.RangeLabel.Visibility = Visibility.Collapsed;
            }
            _control.AcceleratorButton.Visibility = Visibility.Collapsed;

            if (_data.ShowSpecifiedCheckbox)
            {
                SetLabel(_control.CheckBox, _data.SecondaryLabel);
                // The check box starts from the feature's specified flag; the handlers are
                // attached afterwards, so this initial state is not written back.
                _control.CheckBox.IsChecked = _dataBinding.IsSpecified();
                _control.CheckBox.Checked += CheckBox_Changed;
                _control.CheckBox.Unchecked += CheckBox_Changed;
            }
            else
            {
                _control.CheckBox.Visibility = Visibility.Collapsed;
            }

            NumericUpDownTextBoxSetup();
            UpdateText();

            _panel.Children.Add(_control);
        }

        private void NumericUpDownTextBoxSetup()
        {
            Controls.NumericUpDownTextBox spin = _control.TemplateSpin;
            spin.Minimum = MinValue;
            spin.Maximum = MaxValue;
            spin.Increment = 1;
            spin.DecimalPlaces = 0;
            // MaxLength is the longer text length of the two limits, counting a minus sign; for
            // example, -5 to 100 gives 3.
            spin.MaxLength = Math.Max(MinValue.ToString().Length, MaxValue.ToString().Length);
            if (_data.Width > 0)
            {
                spin.Width = _data.Width;
            }
            spin.LostFocus += Spin_LostFocus;
        }

        private void SetLabel(ContentControl control, StringData label)
        {
            // A label without a base string leaves the content as the template has it, whereas the
            // TextBlock overload below hides the block.
            if (label != null && label.BaseString != null)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(label);
                control.Content = label.DisplayString;
            }
        }

        private void SetLabel(TextBlock control, StringData label)
        {
            if (label != null && label.BaseString != null)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(label);
                control.Text = label.DisplayString;
            }
            else
            {
                control.Visibility = Visibility.Collapsed;
            }
        }

        public override bool IsValid()
        {
            int value;
            // Before BuildUI the tile is valid. Afterwards the text must parse in the current
            // culture and lie within MinValue to MaxValue, so the empty text shown while not
            // synced is invalid.
            return _control == null || (int.TryParse(_control.TemplateSpin.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value)
                                        && value >= MinValue && value <= MaxValue);
        }

        /// <summary>
        /// Text that is no number within the range is replaced by the feature's value; a number is
        /// written to the feature and marks it specified.
        /// </summary>
        private void Spin_LostFocus(object sender, RoutedEventArgs e)
        {
            int value;
            if (int.TryParse(_control.TemplateSpin.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value)
                && value >= MinValue && value <= MaxValue)
            {
                // Writing also when the value is equal but unspecified means retyping the shown
                // value marks it specified.
                if (value != _dataBinding.CurrentValue || !_dataBinding.IsSpecified())
                {
                    using (TransactionRefClr transaction = _viewModelServices.GetOpenTransactionRefClr())
                    {
                        _dataBinding.SetCurrentValue(value);
                        _dataBinding.SetIsSpecified(true);
                        transaction.Close(true);
                    }
                }
            }
            // Runs on every exit, so text that does not parse or is out of range, for example 1000
            // with a maximum of 999, is replaced by the feature's value.
            UpdateText();
        }

        private void CheckBox_Changed(object sender, RoutedEventArgs e)
        {
            using (TransactionRefClr transaction = _viewModelServices.GetOpenTransactionRefClr())
            {
                // IsChecked is a nullable bool; only true counts as specified.
                _dataBinding.SetIsSpecified(_control.CheckBox.IsChecked == true);
                transaction.Close(true);
            }
            // Redraws so that the spin box's enabled state follows the check box.
            UpdateText();
        }

        protected virtual string GetDisplayText(int value)
        {
            // Subclasses can override this to show the value in another form; UpdateText uses it
            // for every redraw.
            return value.ToString(CultureInfo.CurrentCulture);
        }

        private void UpdateText()
        {
            if (_control == null)
            {
                return;
            }

            _control.TemplateSpin.Text = IsSynced ? GetDisplayText(_dataBinding.CurrentValue) : "";
            // The spin box is editable only when the tile is enabled and, if the check box is
            // shown, the box is checked.
            _control.TemplateSpin.IsEnabled = IsEnabled && (!_data.ShowSpecifiedCheckbox || _control.CheckBox.IsChecked == true);
        }

        private void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue")
            {
                UpdateText();
            }
            else if (e.PropertyName == "Capabilities" && _control != null)
            {
                // Only the spin box limits follow a range change; the range label and MaxLength
                // keep the values set in BuildUI.
                _control.TemplateSpin.Minimum = MinValue;
                _control.TemplateSpin.Maximum = MaxValue;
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
                _control.IsEnabled = IsEnabled;
                // Also recomputes the spin box's own enabled state, which depends on IsEnabled.
                UpdateText();
            }
        }
    }
}
