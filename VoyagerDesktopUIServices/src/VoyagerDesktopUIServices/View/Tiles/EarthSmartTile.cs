/*
 * Shows five check boxes, each tied to one feature found among the bindings given at construction,
 * and writes a user's tick back to that feature inside one transaction. Any binding property
 * change redraws all boxes from current values. A flag raised during the redraw makes the Checked
 * and Unchecked handler skip the events the redraw itself causes, so values are not written back.
 * Three boxes map to boolean features and two to option features; an option box is checked when
 * its feature equals one chosen value. Changes arriving before BuildPresentation are ignored
 * because no control exists yet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.View.Templates;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The EarthSmart choices as check boxes over the simplified switches that the EarthSmart
    /// handler keeps in step with the job: 2-sided, no banner page, 2-up, draft mode and sample
    /// set. A switch that the molecule does not observe hides its check box.
    /// </summary>
    class EarthSmartTile : TileBase, IMultiFeatureObserverTile
    {
        /// <summary>
        /// Lookups by feature scan the values, so the string keys are not used here.
        /// </summary>
        private Dictionary<string, DataBindingBase> _dataBindings;
        private VDEarthSmartTemplate _control;
        /// <summary>
        /// True only while UpdateControl sets IsChecked, so CheckBox_Changed returns at once for
        /// those programmatic changes.
        /// </summary>
        private bool _isUpdatingControl;

        public EarthSmartTile(ObserverMoleculeData data, Dictionary<string, DataBindingBase> dataBindings, IViewModelServices viewModelServices)
            : base(viewModelServices)
        {
            _dataBindings = dataBindings;

            if (data.VerticalSpacing != null)
            {
                VerticalSpacing = data.VerticalSpacing;
            }

            // Subscribed before any UI exists; DataBinding_PropertyChanged checks for a built
            // control before redrawing.
            foreach (DataBindingBase binding in dataBindings.Values)
            {
                binding.PropertyChanged += DataBinding_PropertyChanged;
            }
        }

        public void BuildUI()
        {
            _control = new VDEarthSmartTemplate();
            _control.DataContext = this;
            _control.GreenMeter.Source = new BitmapImage(new Uri(ImageData.GetImagePath("EarthSmart_32_Icon.png"), UriKind.Relative));
            // The pages-saved area stays collapsed in this tile whatever the bindings hold.
            _control.PagesSavedBorder.Visibility = Visibility.Collapsed;

            // One handler serves both events of all five boxes and tells them apart by sender.
            foreach (CheckBox checkBox in new[] { _control.DuplexCheckBox, _control.NoBannerCheckBox, _control.TwoUpCheckBox, _control.DraftModeCheckBox, _control.ProofPrintCheckBox })
            {
                checkBox.Checked += CheckBox_Changed;
                checkBox.Unchecked += CheckBox_Changed;
            }

            // The initial redraw runs with the flag set, so setting the starting IsChecked values
            // writes nothing back.
            UpdateControl();
            _panel.Children.Add(_control);
        }

        /// <summary>
        /// Returns the first binding whose feature matches, or null when the molecule supplies
        /// none; callers then hide the box or skip the write.
        /// </summary>
        private DataBindingBase GetBinding(FeatureEnum feature)
        {
            foreach (DataBindingBase binding in _dataBindings.Values)
            {
                if (binding.FeatureEnum == feature)
                {
                    return binding;
                }
            }
            return null;
        }

        /// <summary>
        /// Redraws every box whichever binding changed, since the handler does not look at the
        /// sender.
        /// </summary>
        private void UpdateControl()
        {
            _isUpdatingControl = true;
            ShowBoolean(_control.DuplexCheckBox, FeatureEnum.UI_PRIVATE_DUPLEX_D);
            ShowOption(_control.NoBannerCheckBox, FeatureEnum.UI_PRIVATE_BANNERPAGE_D, ValueEnum.EAR_BANNER_NONE_D);
            ShowBoolean(_control.TwoUpCheckBox, FeatureEnum.UI_PRIVATE_2_UP_D);
            ShowBoolean(_control.DraftModeCheckBox, FeatureEnum.UI_PRIVATE_DRAFT_MODE_D);
            ShowOption(_control.ProofPrintCheckBox, FeatureEnum.UI_PRIVATE_PROOF_PRINT_D, ValueEnum.SYSTEM_ON_D);
            _isUpdatingControl = false;
        }

        private void ShowBoolean(CheckBox checkBox, FeatureEnum feature)
        {
            BooleanFeatureDataBinding binding = GetBinding(feature) as BooleanFeatureDataBinding;
            // A missing binding, or one that is not boolean, leaves the box collapsed and
            // unchecked.
            checkBox.Visibility = binding != null ? Visibility.Visible : Visibility.Collapsed;
            checkBox.IsChecked = binding != null && binding.CurrentValue;
        }

        private void ShowOption(CheckBox checkBox, FeatureEnum feature, ValueEnum checkedValue)
        {
            OptionFeatureDataBinding binding = GetBinding(feature) as OptionFeatureDataBinding;
            // Example: the no-banner box shows only if the banner binding supports
            // EAR_BANNER_NONE_D, and is checked only while the current value is exactly that; any
            // other banner value shows unchecked.
            checkBox.Visibility = binding != null && binding.IsValueSupported(checkedValue) ? Visibility.Visible : Visibility.Collapsed;
            checkBox.IsChecked = binding != null && binding.CurrentValue == checkedValue;
        }

        private void CheckBox_Changed(object sender, RoutedEventArgs e)
        {
            if (_isUpdatingControl)
            {
                return;
            }

            CheckBox checkBox = sender as CheckBox;
            // IsChecked is nullable; an indeterminate state counts as unchecked.
            bool isChecked = checkBox.IsChecked == true;

            // The write happens inside a transaction obtained from the services, which is closed
            // with true after the matching setter has run.
            using (TransactionRefClr transaction = _viewModelServices.GetOpenTransactionRefClr())
            {
                if (checkBox == _control.DuplexCheckBox)
                {
                    SetBoolean(FeatureEnum.UI_PRIVATE_DUPLEX_D, isChecked);
                }
                else if (checkBox == _control.TwoUpCheckBox)
                {
                    SetBoolean(FeatureEnum.UI_PRIVATE_2_UP_D, isChecked);
                }
                else if (checkBox == _control.DraftModeCheckBox)
                {
                    SetBoolean(FeatureEnum.UI_PRIVATE_DRAFT_MODE_D, isChecked);
                }
                else if (checkBox == _control.NoBannerCheckBox)
                {
                    // Unchecking writes EAR_BANNER_SPECIFIED_D rather than restoring whatever
                    // banner value was set before.
                    SetOption(FeatureEnum.UI_PRIVATE_BANNERPAGE_D, isChecked ? ValueEnum.EAR_BANNER_NONE_D : ValueEnum.EAR_BANNER_SPECIFIED_D);
                }
                else if (checkBox == _control.ProofPrintCheckBox)
                {
                    // Checked writes SYSTEM_ON_D, the value ShowOption tests for; unchecked writes
                    // SYSTEM_OFF_D.
                    SetOption(FeatureEnum.UI_PRIVATE_PROOF_PRINT_D, isChecked ? ValueEnum.SYSTEM_ON_D : ValueEnum.SYSTEM_OFF_D);
                }

                transaction.Close(true);
            }
        }

        private void SetBoolean(FeatureEnum feature, bool value)
        {
            BooleanFeatureDataBinding binding = GetBinding(feature) as BooleanFeatureDataBinding;
            if (binding != null)
            {
                binding.SetCurrentValue(value);
            }
        }

        private void SetOption(FeatureEnum feature, ValueEnum value)
        {
            OptionFeatureDataBinding binding = GetBinding(feature) as OptionFeatureDataBinding;
            if (binding != null)
            {
                binding.SetCurrentValue(value);
            }
        }

        private void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_control != null)
            {
                UpdateControl();
            }
        }

        public override void BuildPresentation(Panel panel)
        {
            // The panel must be set before BuildUI, which adds the control to it.
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            // Does nothing until BuildPresentation has created the control.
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
