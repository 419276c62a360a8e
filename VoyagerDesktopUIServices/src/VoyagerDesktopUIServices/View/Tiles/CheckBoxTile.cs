/*
 * Binds a check box to an option feature through its molecule's true and false options. BuildUI
 * fills in the label, image and restriction badge, hooks the box events and syncs the box from the
 * binding. From then on the binding drives the box through UpdateControl, and the box drives the
 * binding through CheckBox_Changed. The _isUpdatingControl flag keeps these two paths from feeding
 * back into each other.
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
    /// Check box for an option feature with two values: checked is the molecule's true option,
    /// unchecked its false option. Choosing one writes it to the feature and runs its action.
    /// </summary>
    class CheckBoxTile : TileBase, ICheckBoxTile
    {
        private CheckBoxMoleculeData _data;
        private OptionFeatureDataBinding _dataBinding;
        private VDFancyCheckBoxTemplate _control;
        /// <summary>
        /// True only while UpdateControl sets the box, so the Checked and Unchecked events it
        /// raises are not written back.
        /// </summary>
        private bool _isUpdatingControl;

        public CheckBoxTile(CheckBoxMoleculeData data, OptionFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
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

        public bool IsChecked
        {
            // False whenever the molecule has no true option, whatever the binding holds.
            get { return _data.TrueOptionData != null && _dataBinding.CurrentValue == _data.TrueOptionData.ValueEnum; }
        }

        public void BuildUI()
        {
            _control = new VDFancyCheckBoxTemplate();
            _control.DataContext = this;
            _control.Margin = new Thickness(_data.LeftMargin, _data.TopSpacing, _data.RightMargin, 0);

            if (_data.Label != null)
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label);
                _control.CheckBoxText.Text = _data.Label.DisplayString;
            }
            _control.CheckBoxText.TextWrapping = _data.WrapText ? TextWrapping.Wrap : TextWrapping.NoWrap;
            _control.CheckBoxText.FontWeight = _data.UseBoldText ? FontWeights.Bold : FontWeights.Normal;

            if (_data.Image != null)
            {
                _control.Image.Source = new BitmapImage(new Uri(_data.Image.ImagePath, UriKind.Relative));
            }

            // A restriction on the feature shows the info badge with its message.
            string message = _dataBinding.GetCbrMessage().Length > 0 ? _dataBinding.GetCbrMessage() : _dataBinding.GetConfigRestrictionMessage();
            // The GetCbrMessage text wins over the configuration restriction message, and the
            // badge picture follows whichever one was used; with both empty the badge stays unset.
            if (message.Length > 0)
            {
                string image = _dataBinding.GetCbrMessage().Length > 0 ? "UI_Overlay_IconBadge_16_FAC.png" : "UI_Overlay_IconBadge_16_XML.png";
                _control.InfoImage.Source = new BitmapImage(new Uri(ImageData.GetImagePath(image), UriKind.Relative));
                _control.InfoImage.ToolTip = message;
            }

            // The events are hooked before the first UpdateControl, which relies on the flag to
            // keep that initial sync from writing to the feature.
            _control.CheckBox.Checked += CheckBox_Changed;
            _control.CheckBox.Unchecked += CheckBox_Changed;
            UpdateControl();

            _panel.Children.Add(_control);
        }

        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }

        /// <summary>
        /// An unchecked box is invalid only where the molecule says so.
        /// </summary>
        public override bool IsValid()
        {
            // For example, with UncheckedStateIsValid false an unchecked box makes the tile
            // invalid, while a checked one is always valid.
            return _data.UncheckedStateIsValid || IsChecked;
        }

        private void UpdateControl()
        {
            _isUpdatingControl = true;
            // Setting IsChecked raises Checked or Unchecked, and those handlers return at once
            // while the flag is set. In the enabled rule below, a null CheckedStateIsDisabled
            // counts as false.
            _control.CheckBox.IsChecked = IsChecked;
            // A checked value that the molecule marks as fixed cannot be unchecked.
            _control.CheckBox.IsEnabled = IsEnabled && !(IsChecked && _data.CheckedStateIsDisabled == true);
            _isUpdatingControl = false;
        }

        private void CheckBox_Changed(object sender, RoutedEventArgs e)
        {
            if (_isUpdatingControl)
            {
                return;
            }

            // A box state with no matching option in the molecule changes nothing.
            OptionData option = _control.CheckBox.IsChecked == true ? _data.TrueOptionData : _data.FalseOptionData;
            if (option == null)
            {
                return;
            }

            // The value and any action are applied within one transaction, which is closed with
            // true only after both have run.
            using (TransactionRefClr transaction = _viewModelServices.GetOpenTransactionRefClr())
            {
                _dataBinding.SetCurrentValue(option.ValueEnum);

                // The option's own action wins; the molecule's action runs only when checking and
                // the true option has none.
                if (option.Action != null)
                {
                    _viewModelServices.GetActionCenter().TakeAction(option.Action);
                }
                else if (_data.Action != null && option == _data.TrueOptionData)
                {
                    _viewModelServices.GetActionCenter().TakeAction(_data.Action);
                }

                transaction.Close(true);
            }
        }

        private void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue" && _control != null)
            {
                UpdateControl();
                // UpdateControl refreshes the box, and the notification lets template bindings on
                // IsChecked follow.
                OnPropertyChanged("IsChecked");
            }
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
                // The box's enabled state also depends on the checked rule, so it is recomputed
                // rather than copied; the text is dimmed to half opacity instead of disabled.
                UpdateControl();
                _control.CheckBoxText.Opacity = IsEnabled ? 1 : 0.5;
            }
        }
    }
}
