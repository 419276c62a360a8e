/*
 * Collects a passcode and its confirmation for a string feature, checks them, and writes the
 * passcode back to the feature binding. The binding's Range gives the minimum length in Item1 and
 * the maximum in Item2; the validator checks only the minimum. VDPasscodeTemplate is bound to this
 * object, and WPF reads errors through the IDataErrorInfo indexer. The constructor seeds Passcode
 * from the binding, and BuildPresentation then builds the control. The isInitializing flag keeps
 * values that come from the binding from being written back to it, and copy and paste are
 * cancelled in both password boxes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Data;

using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.View.Templates;

namespace VoyagerDesktopUIServices.View.Tiles
{
    internal class PasscodeTile : TileBase, IDataErrorInfo, IPasscodeTile
    {
        string _passcode;
        string _confirmationPasscode;
        bool _isRequired;
        VDPasscodeTemplate _passcodeControl;
        PasswordBox _passcodeConfirmationBox;
        TextBlock _passcodeConfirmationBoxLabel;
        PasswordBox _passcodeBox;
        /// <summary>
        /// While true, setting Passcode does not write back to the binding.
        /// </summary>
        bool isInitializing;

        PasscodeMoleculeData _data;
        StringFeatureDataBinding _dataBinding;

        public PasscodeTile(PasscodeMoleculeData data, StringFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
            :base(viewModelServices)
        {
            _data = data;

            _dataBinding = dataBinding;

            Initialize();
        }

        /// <summary>
        /// Each real change writes to the binding, except during initialization, and then refreshes
        /// the confirmation box's source and enabled state.
        /// </summary>
        public string Passcode
        {
            get
            {
                return _passcode;
            }
            set
            {
                if (_passcode != value)
                {
                    _passcode = value;

                    if (!isInitializing)
                    {
                        _dataBinding.SetCurrentValue(_passcode);
                    }

                    UpdateConfirmationBox();

                    OnPropertyChanged("Passcode");
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is the same, so the error for
        /// the confirmation field is looked up again.
        /// </summary>
        public string ConfirmationPasscode
        {
            get
            {
                return _confirmationPasscode;
            }
            set
            {
                _confirmationPasscode = value;

                OnPropertyChanged("ConfirmationPasscode");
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

        public string Label { get; private set; }

        /// <summary>
        /// Hint text built by EvaluatePasscodeLengthRestrictions; MaxPasscodeLength is Range.Item2,
        /// set in Initialize.
        /// </summary>
        public string PasscodeLength { get; private set; }
        public int MaxPasscodeLength { get; private set; }

        public bool PasscodeIsValid
        {
            get
            {
                return ValidatePasscode() == null;
            }
        }
        public bool ConfirmationPasscodeIsValid
        {
            get
            {
                return ValidateConfirmationPasscode() == null;
            }
        }

        /// <summary>
        /// Must run after Initialize, since it reads the binding range and value. A stored value is
        /// loaded into the password box inside the initializing window, and it also fills the
        /// confirmation when it is long enough, so a tile that already has a valid value starts out
        /// valid.
        /// </summary>
        public void BuildUI()
        {
            _passcodeControl  = new VDPasscodeTemplate();
            _passcodeControl.DataContext = this;

            EvaluatePasscodeLengthRestrictions();

            if (_data.VerticalSpacing != null)
            {
                VerticalSpacing = _data.VerticalSpacing;
            }

            _passcodeConfirmationBox = _passcodeControl.PasscodeConfirmation;
            _passcodeBox = _passcodeControl.Passcode;

            _passcodeConfirmationBoxLabel = _passcodeControl.ConfirmLabel;
            EnableConfirmationBox();

            if (!_dataBinding.CurrentValue.Equals(""))
            {
                isInitializing = true;

                _passcodeBox.Password = _dataBinding.CurrentValue;

                _passcodeBox.SelectAll();

                if (PasscodeIsValid)
                {
                    _passcodeConfirmationBox.Password = _dataBinding.CurrentValue;

                    ConfirmationPasscode = _dataBinding.CurrentValue;
                }

                isInitializing = false;
            }

            // Copy and paste are cancelled in both boxes, so the confirmation has to be typed.
            DataObject.AddCopyingHandler(_passcodeBox, OnCancelCommand);
            DataObject.AddPastingHandler(_passcodeBox, OnCancelCommand);

            DataObject.AddCopyingHandler(_passcodeConfirmationBox, OnCancelCommand);
            DataObject.AddPastingHandler(_passcodeConfirmationBox, OnCancelCommand);

            _panel.Children.Add(_passcodeControl);
        }

        /// <summary>
        /// The confirmation box does not exist yet, so UpdateConfirmationBox does nothing during
        /// this seeding.
        /// </summary>
        private void Initialize()
        {
            isInitializing = true;

            Passcode = _dataBinding.CurrentValue;
            MaxPasscodeLength = _dataBinding.Range.Item2;

            isInitializing = false;
        }

        void OnCancelCommand(object sender, DataObjectEventArgs e)
        {
            e.CancelCommand();
        }

        /// <summary>
        /// Pushes the confirmation box's bound password to ConfirmationPasscode so the match check
        /// uses its current text; does nothing before BuildUI.
        /// </summary>
        void UpdateConfirmationBox()
        {
            if (_passcodeConfirmationBox != null)
            {
                _passcodeConfirmationBox.GetBindingExpression(PasswordBoxAssistant.BoundPassword).UpdateSource();
                EnableConfirmationBox();
            }
        }

        /// <summary>
        /// The confirmation box and its label are enabled only while the passcode meets the minimum
        /// length.
        /// </summary>
        private void EnableConfirmationBox()
        {
            if (PasscodeIsValid)
            {
                if (_passcodeConfirmationBox != null)
                {
                    _passcodeConfirmationBox.IsEnabled = true;
                    _passcodeConfirmationBoxLabel.IsEnabled = true;
                }
            }
            else if(!PasscodeIsValid)
            {
                if(_passcodeConfirmationBox != null)
                {
                    _passcodeConfirmationBox.IsEnabled = false;
                    _passcodeConfirmationBoxLabel.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Range (4,4) gives the fixed-length text with 4; range (4,8) gives the range text with 4
        /// and 8.
        /// </summary>
        private void EvaluatePasscodeLengthRestrictions()
        {
            if (_dataBinding.Range.Item1 == _dataBinding.Range.Item2)
            {
                PasscodeLength = string.Format(TextResources.TextResources.IDS_FIXED_RANGE_WITH_DIGITS, _dataBinding.Range.Item1);
            }
            else
            {
                PasscodeLength = string.Format(TextResources.TextResources.IDS_RANGE_WITH_DIGITS, _dataBinding.Range.Item1, _dataBinding.Range.Item2);
            }
        }

        /// <summary>
        /// A disabled tile always counts as valid; otherwise both fields must pass.
        /// </summary>
        public bool GetIsValid()
        {
            if (!IsEnabled)
            {
                return true;
            }

            return this.PasscodeIsValid && this.ConfirmationPasscodeIsValid;
        }

        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Each validation query also makes WPF check command CanExecute again, so commands follow
        /// the current validity.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                CommandManager.InvalidateRequerySuggested();
                return this.GetValidationError(propertyName);
            }
        }

        private string GetValidationError(string propertyName)
        {
            if (propertyName == nameof(this.Passcode))
                return this.ValidatePasscode();
            if (propertyName == nameof(this.ConfirmationPasscode))
                return this.ValidateConfirmationPasscode();

            // Only the two passcode properties are expected here; any other name asserts and
            // reports no error.
            ObrefenDebug.Assert(false, "Attempting to validate unknown property " + propertyName);

            return null;
        }

        /// <summary>
        /// Only the minimum is checked; for example, with range (4,8), "123" gives the range error
        /// and "1234" gives none.
        /// </summary>
        private string ValidatePasscode()
        {
            if (_passcode.Length < _dataBinding.Range.Item1)
            {
                string errorString = "";
                if (_dataBinding.Range.Item1 == _dataBinding.Range.Item2)
                {
                    errorString = string.Format(TextResources.TextResources.IDS_PASSCODE_ERROR_STRING_SINGLE_VALUE, _dataBinding.Range.Item1);
                }
                else
                {
                    errorString = string.Format(TextResources.TextResources.IDS_PASSCODE_ERROR_STRING_RANGE, _dataBinding.Range.Item1, _dataBinding.Range.Item2);
                }

                return errorString;
            }

            return null;
        }

        /// <summary>
        /// A mismatch is reported only once the passcode itself is valid, so at most one of the two
        /// errors appears at a time; the comparison is ordinal and case-sensitive.
        /// </summary>
        private string ValidateConfirmationPasscode()
        {
            if (!PasscodeIsValid)
            {
                return null;
            }
            else if (!_passcode.Equals(ConfirmationPasscode))
            {
                string errorString = TextResources.TextResources.IDS_PASSCODE_ERROR_STRING;
                return errorString;
            }
            return null;
        }



        // UITile Related Methods
        //
        public override void BuildPresentation(Panel panel)
        {
            // The panel is stored first because BuildUI adds the control to it.
            _panel = panel;
            BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
            if (this.IsHidden)
            {
                // Collapsed rather than Hidden, so the hidden tile takes no layout space.
                this._passcodeControl.Visibility = Visibility.Collapsed;
            }
            else
            {
                this._passcodeControl.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Enabled changes do not alter the control here; GetIsValid still reads IsEnabled.
        /// </summary>
        protected override void ProcessIsEnabledChanged()
        {
            ;
        }
    }
}
