/*
 * Builds a slider template from the molecule's layout data and keeps it in step with an integer
 * feature. The range and value come from the data binding, and a snapped move of the slider is
 * written back in a transaction. UpdateControl sets the slider while a flag is raised, so the
 * ValueChanged events it causes are not written back, and it also refreshes the value label. The
 * binding is subscribed in the constructor, but its changes reach the control only after
 * BuildPresentation has created it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// Slider for an integer feature over the feature's range; moving it writes the value.
    /// </summary>
    class SliderTile : TileBase, ISliderTile
    {
        private SliderMoleculeData _data;
        private IntegerFeatureDataBinding _dataBinding;
        private VDSliderTemplate _control;
        /// <summary>
        /// Raised while UpdateControl sets the slider, so Slider_ValueChanged ignores the events
        /// that causes.
        /// </summary>
        private bool _isUpdatingControl;

        public SliderTile(SliderMoleculeData data, IntegerFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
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

        public void BuildUI()
        {
            _control = new VDSliderTemplate();
            _control.DataContext = this;
            _control.Margin = new Thickness(_data.LeftMargin, 0, _data.RightMargin, 0);
            // This tile offers no unspecified state, so the check box is always hidden.
            _control.UnspecifiedCheck.Visibility = Visibility.Collapsed;

            if (!_data.ShowBorderedBackground)
            {
                _control.Container.BorderThickness = new Thickness(0);
            }
            // A MaxWidth of zero or less keeps the template's width.
            if (_data.MaxWidth > 0)
            {
                _control.SliderControl.MaxWidth = _data.MaxWidth;
            }

            if (_data.Label != null)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label);
                _control.Label.Text = _data.Label.DisplayString;
            }

            if (_data.Image != null)
            {
                // The image path is taken as a relative URI.
                _control.SliderImage.Source = new BitmapImage(new Uri(_data.Image.ImagePath, UriKind.Relative));
            }
            else
            {
                _control.SliderImage.Visibility = Visibility.Collapsed;
            }

            Slider slider = _control.SliderControl;
            // A tick frequency of zero or less falls back to 1. With snapping on, the slider rests
            // only on ticks counted from its minimum; for example, minimum 0 and frequency 5 allow
            // 0, 5, 10 and so on.
            slider.TickFrequency = _data.TickFrequency > 0 ? _data.TickFrequency : 1;
            slider.IsSnapToTickEnabled = true;
            slider.TickPlacement = System.Windows.Controls.Primitives.TickPlacement.BottomRight;
            // The slider is filled before ValueChanged is subscribed; later refreshes are covered
            // by UpdateControl's flag.
            UpdateControl();
            slider.ValueChanged += Slider_ValueChanged;

            _panel.Children.Add(_control);
        }

        private void UpdateControl()
        {
            _isUpdatingControl = true;
            // WPF keeps Maximum at or above Minimum and coerces Value into the range, so the order
            // of these setters matters when the range moves.
            _control.SliderControl.Minimum = _dataBinding.Range.Item1;
            _control.SliderControl.Maximum = _dataBinding.Range.Item2;
            _control.SliderControl.Value = _dataBinding.CurrentValue;
            _isUpdatingControl = false;

            // The value label is a format for the current value, e.g. "Darkness: {0}".
            if (_data.CurrentValueLabel != null)
            {
                // The format string is refreshed through the string request manager on every
                // update, not only once in BuildUI.
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.CurrentValueLabel);
                _control.ValueLabel.Text = string.Format(_data.CurrentValueLabel.DisplayString, _dataBinding.CurrentValue);
            }
            else
            {
                _control.ValueLabel.Text = _dataBinding.CurrentValue.ToString();
            }
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Slider values are doubles, so rounding maps, for example, 4.9999 to 5, where a plain
            // cast would give 4.
            int value = (int)Math.Round(e.NewValue);
            // Skipping equal values means a value the feature already holds opens no transaction.
            if (_isUpdatingControl || value == _dataBinding.CurrentValue)
            {
                return;
            }

            using (TransactionRefClr transaction = _viewModelServices.GetOpenTransactionRefClr())
            {
                _dataBinding.SetCurrentValue(value);
                transaction.Close(true);
            }
        }

        private void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A Capabilities change can move the range, so it reloads the whole control, as a
            // value change does. Before BuildUI there is nothing to update.
            if ((e.PropertyName == "CurrentValue" || e.PropertyName == "Capabilities") && _control != null)
            {
                UpdateControl();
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
            }
        }
    }
}
