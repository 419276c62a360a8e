/*
 * Shows a dialog with OK and Cancel buttons, an optional warning icon and a HideDialog flag. The
 * constructor applies the show and hide options and sets the button texts, and Initialize binds
 * the two commands. When OK is pressed with HideDialog true, the dialog sends a HIDE_DIALOG action
 * naming its own dialog id before the base OK handling runs.
 */
using System.Windows;
using System.Windows.Controls;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.TextResources;
using System.ComponentModel;

namespace VoyagerDesktopUIServices.View.Templates
{
    public partial class VDOkCancelHideDialogTemplate : DialogWindowBase
    {
        private bool _hideDialog;

        private string _okButtonText;
        private string _cancelButtonText;

        /// <summary>
        /// Hidden, not Collapsed, keeps the layout space of the Cancel button and the warning icon;
        /// both options default to shown.
        /// </summary>
        public VDOkCancelHideDialogTemplate(DialogData data, IViewModelServices viewModelServices, bool showCancelButton = true, bool showWarningIcon = true) : base(data, viewModelServices)
        {
            InitializeComponent();

            // Points the grid's bindings at this window so OkButtonText and CancelButtonText
            // resolve here.
            WindowGrid.DataContext = this;

            if (!showCancelButton)
            {
                Cancel.Visibility = Visibility.Hidden;
            }

            if (!showWarningIcon)
            {
                WarningIcon.Visibility = Visibility.Hidden;
            }

            InitializeButtonText();
        }

        public override void Initialize(IActionHandler actionHandler, RelayCommand okCommand, RelayCommand cancelCommand, RelayCommand helpCommand)
        {
            base.Initialize(actionHandler, okCommand, cancelCommand, helpCommand);

            // Cancel receives cancelCommand as passed, even when it is null; only the constructor
            // flag controls its visibility.
            Cancel.Command = cancelCommand;
            Ok.Command = okCommand;
        }

        /// <summary>
        /// A null override gives the default resource text; otherwise the override's DisplayString
        /// is used after the string request manager updates it.
        /// </summary>
        private void InitializeButtonText()
        {
            if (_data.OkButtonStringOverride == null)
            {
                OkButtonText = TextResources.TextResources.IDS_OK;
            }
            else
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.OkButtonStringOverride);
                OkButtonText = _data.OkButtonStringOverride.DisplayString;
            }

            if (_data.CancelButtonStringOverride == null)
            {
                CancelButtonText = TextResources.TextResources.IDS_CANCEL;
            }
            else
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.CancelButtonStringOverride);
                CancelButtonText = _data.CancelButtonStringOverride.DisplayString;
            }
        }

        public override Panel GetContentPanel()
        {
            return ContentPanel;
        }

        /// <summary>
        /// With HideDialog false, only the base OK handling runs; with it true, the hide request
        /// for _data.DialogId goes to the action handler first.
        /// </summary>
        public override void OnOk()
        {
            if (HideDialog)
            {
                ActionData actionData = new ActionData();
                actionData.Request = ActionRequest.HIDE_DIALOG;
                actionData.Dialog = _data.DialogId;
                _actionHandler.TakeAction(actionData);
            }

            base.OnOk();
        }

        /// <summary>
        /// Read once, when OK is pressed; its setter raises no PropertyChanged.
        /// </summary>
        public bool HideDialog
        {
            get { return _hideDialog; }
            set
            {
                if (_hideDialog != value)
                {
                    _hideDialog = value;
                }
            }
        }

        public string OkButtonText
        {
            get { return _okButtonText; }
            protected set
            {
                if (_okButtonText != value)
                {
                    _okButtonText = value;
                    OnPropertyChanged("OkButtonText");
                }
            }
        }
        public string CancelButtonText
        {
            get { return _cancelButtonText; }
            protected set
            {
                if (_cancelButtonText != value)
                {
                    _cancelButtonText = value;
                    OnPropertyChanged("CancelButtonText");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the handler before the null check so a concurrent unsubscribe can't make the call
        /// hit a null delegate.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                var arguments = new PropertyChangedEventArgs(propertyName);
                eventHandler(this, arguments);
            }
        }
    }
}
