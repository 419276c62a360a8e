/*
 * Runs modal dialogs in response to action-center requests. TakeAction routes the six registered
 * requests to LaunchDialog or OnOk, or stores a per-dialog hide setting. LaunchDialog takes each
 * dialog through a fixed sequence: enter the optional context, ask listeners whether to open, let
 * them adjust the dialog data, build the molecule container and commands, and show the dialog
 * inside a group transaction. The transaction is closed with true on OK and false otherwise, and
 * then every context pushed is popped. Per-dialog listeners are consulted at each stage, and open
 * dialogs are tracked by id so the OK and Cancel commands can find their presenter.
 */
using System.Collections.Generic;
using System.Windows;
using CoreInterop;
using VoyagerDesktopUIServices.View;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.ViewModel
{
     public class DialogManager : IActionTaker
    {
        /// <summary>
        /// Ids of the saved-settings dialogs in the UI data.
        /// </summary>
        public const string SS_SAVE_AS_DIALOG_ID = "saved-settings-save-as-dialog";
        public const string FAX_SS_SAVE_AS_DIALOG_ID = "fax-saved-settings-save-as-dialog";
        public const string MANAGE_SAVED_SETTINGS_DIALOG_ID = "manage-saved-settings-dialog";
        public const string EDIT_SAVED_SETTING_DIALOG_ID = "edit-saved-setting-dialog";
        public const string FAX_EDIT_SAVED_SETTINGS_DIALOG_ID = "fax-edit-saved-settings-dialog";
        public const string ONE_TOUCH_PRESET_DIALOG_ID = "one-touch-preset-dialog";

        /// <summary>
        /// Set from an 'as' cast in the constructor, so a services object that is not IVDUIServices
        /// leaves it null and the next constructor line throws.
        /// </summary>
        private IVDUIServices _uiServices;

        /// <summary>
        /// Holds presenters only while their ShowDialog call is running; OnOk and OnCancel look
        /// them up here. Launching an id that is already open makes Add throw on the duplicate key.
        /// </summary>
        private Dictionary<string, IDialogPresenter> _openDialogs = new Dictionary<string, IDialogPresenter>();
        /// <summary>
        /// The top is the innermost dialog still showing. ShowDialog blocks, so a dialog launched
        /// from inside another pushes and pops before its parent does, which keeps the Pop in
        /// LaunchDialog matched.
        /// </summary>
        private Stack<string> _openDialogStack = new Stack<string>();
        /// <summary>
        /// Listeners per dialog id, called in registration order. For the veto-style calls, the
        /// first false stops the loop.
        /// </summary>
        private Dictionary<string, List<IVDDialogListener>> _dialogListeners = new Dictionary<string, List<IVDDialogListener>>();

        /// <summary>
        /// Cached emptiness keyed by dialog id plus the special-page suffix, so the same dialog can
        /// cache different results in different special-page contexts.
        /// </summary>
        private Dictionary<string, bool> _dialogsAreEmpty = new Dictionary<string, bool>();

        public DialogManager(IUIServices uiServices)
        {
            _uiServices = uiServices as IVDUIServices;

            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.OPEN_DIALOG, this);
            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.OPEN_CONDITIONAL_DIALOG, this);
            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.CALCULATE_AND_OPEN_DIALOG, this);
            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.HIDE_DIALOG, this);
            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.OK_OUT_OF_CURRENT_DIALOG, this);
            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.OK_OUT_OF_PARENT_DIALOG, this);
        }


        public void LaunchDialog(string dialogId, string context)
        {
            FeatureIdentifierClr ctx = null;
            // A null or empty context skips context tracking; ctx stays null and every later Exit
            // call is skipped.
            if (context != null && context.Length > 0)
            {
                ctx = FeatureIdentifierClr.ConstructFromXmlFeatureElement(context);
                if (ctx != null)
                {
                    _uiServices.GetContextTracker().EnterNonJobContext(ctx);
                }
            }

            // A listener veto must undo the context entered above before returning, since nothing
            // else exits it.
            if (!NotifyListenersAboutToLaunchDialog(dialogId))
            {
                if (ctx != null)
                {
                    _uiServices.GetContextTracker().ExitNonJobContext();
                }

                return;
            }

            var builder = _uiServices.GetUIBuilder() as IVDUIBuilder;
            var data = builder.GetDataForDialog(dialogId);

            // Pushed before the dialog exists, so the null-dialog path below and the normal close
            // path each pop it.
            _uiServices.GetContextTracker().PushHelpContext(dialogId);
            AllowListenersToUpdateDialogDataPriorToOpeningDialog(data);

            using (new ObrefenExecutionContext(Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.EC_UITrace, "{0} {1}", dialogId != null ? dialogId : "", context != null ? context : ""))
            {
                var presProvider = _uiServices.GetPresentationProvider() as IVDPresentationProvider;
                var dialog = presProvider.CreateDialog(data);

                // The presentation provider may decide no dialog is needed; unwind the help and
                // non-job contexts in reverse order of entry.
                if (dialog == null) // no dialog is needed
                {
                    _uiServices.GetContextTracker().PopHelpContext();

                    if (ctx != null)
                    {
                        _uiServices.GetContextTracker().ExitNonJobContext();
                    }
                    return;
                }

                // Registered before the commands are created, because OnOk and OnCancel locate the
                // presenter through _openDialogs.
                _openDialogs.Add(data.DialogId, dialog);
                _openDialogStack.Push(data.DialogId);

                var container = _uiServices.GetUIBuilder().BuildUI(data.DialogId);
                if (container != null)
                {
                    container.Activate(false);
                }

                var okCommand = new RelayCommand((param) => { OnOk(data.DialogId); });
                // OK is enabled only while the dialog's molecule container reports itself valid.
                okCommand.SetCanExecute((param) => { return IsValid(data.DialogId); });

                RelayCommand cancelCommand = null;
                // A DIALOG_OK style gets no cancel command, and no help command is made when the
                // data has no HelpId.
                if (data.StyleType != DialogStyle.DIALOG_OK)
                {
                    cancelCommand = new RelayCommand((param) => { OnCancel(data.DialogId); });
                }

                RelayCommand helpCommand = null;
                if (data.HelpId != null)
                {
                    helpCommand = new RelayCommand((param) => { OnHelp(); });
                }

                var mainWindow = presProvider.GetMainWindow();
                var dialogWindow = dialog as Window;
                var mainWindow1 = mainWindow as Window;
                // Owner is set only when both are WPF Windows. The SizeChanged handler reads
                // dialog.Owner, so it is attached only in that case.
                if (dialogWindow != null && mainWindow1 != null)
                {
                    dialogWindow.Owner = mainWindow1;
                    dialogWindow.SizeChanged += dialog_SizeChanged;
                }

                dialog.Initialize(_uiServices.GetActionCenter(), okCommand, cancelCommand, helpCommand);
                // ShowDialog blocks until the dialog closes. Its result picks the argument to
                // Close: true only for a true result, and false for false or null.
                using (TransactionRefClr transRef = _uiServices.GetTransactionServices().GetOpenGroupTransactionRef())
                {
                    if (dialog.ShowDialog() == true)
                    {
                        transRef.Close(true);
                        NotifyListenersCloseDialog(data.DialogId, /*isOK*/true);
                    }
                    else
                    {
                        // Cancel listeners run before the transaction is closed with false, so
                        // they see the transaction still open.
                        List<IVDDialogListener> listeners;
                        if (_dialogListeners.TryGetValue(data.DialogId, out listeners))
                        {
                            foreach (var listener in listeners)
                            {
                                listener.ProcessDialogCancelBeforeRollingBackTransaction(data.DialogId);
                            }
                        }

                        transRef.Close(false);
                        NotifyListenersCloseDialog(data.DialogId, /*isOK*/false);
                    }
                }
                // Cleared before the container that IsValid queries is deleted just below.
                okCommand.SetCanExecute(null);

                if (container != null)
                {
                    _uiServices.DeleteMoleculeContainer(data.DialogId);
                }

                _uiServices.GetContextTracker().PopHelpContext();

                if (ctx != null)
                {
                    _uiServices.GetContextTracker().ExitNonJobContext();
                }

                // The tracking entries are removed last. The Pop relies on this dialog being on
                // top, which holds because nested dialogs finish first.
                _openDialogs.Remove(data.DialogId);
                _openDialogStack.Pop();
            }
        }

        /// <summary>
        /// Reapplies the position on every size change, using the dialog's current ActualWidth and
        /// ActualHeight. Example for TOP_RIGHT: owner Left 100 and ActualWidth 800 give Left = 900
        /// + border factor, with Top equal to the owner's Top.
        /// </summary>
        private void dialog_SizeChanged(object sender, RoutedEventArgs e)
        {
            DialogWindowBase dialog = sender as DialogWindowBase;

            // The handler is attached to any owned Window, so a window that is not a
            // DialogWindowBase fails this assert and then the dereference below.
            ObrefenDebug.Assert(dialog != null);

            switch (dialog.GetDialogPosition())
            {
                case DialogPosition.DIALOG_SCREEN_CENTERED:
                    dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    break;
                case DialogPosition.DIALOG_OWNER_CENTERED:
                    dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    break;
                case DialogPosition.DIALOG_OWNER_TOP_RIGHT:
                    dialog.WindowStartupLocation = WindowStartupLocation.Manual;
                    dialog.Left = dialog.Owner.Left + dialog.Owner.ActualWidth + VDConstants.DIALOG_POSITIONING_BORDER_FACTOR;
                    dialog.Top = dialog.Owner.Top;
                    break;
                case DialogPosition.DIALOG_OWNER_CENTERED_RIGHT:
                    // Goes right only if the owner's right edge plus the dialog width stays inside
                    // the virtual screen, ignoring the border factor. Example: owner Left 1000,
                    // owner width 800, dialog width 300 gives 2100, which is not below 1920, so
                    // the dialog goes left.
                    if ((dialog.Owner.Left + dialog.ActualWidth + dialog.Owner.ActualWidth) < SystemParameters.VirtualScreenWidth)
                    {
                        DialogOwnerCenteredRight(dialog);
                    }
                    else
                    {
                        DialogOwnerCenteredLeft(dialog);
                    }
                    break;
                case DialogPosition.DIALOG_OWNER_BOTTOM_RIGHT:
                    dialog.WindowStartupLocation = WindowStartupLocation.Manual;
                    dialog.Left = dialog.Owner.Left + dialog.Owner.ActualWidth + VDConstants.DIALOG_POSITIONING_BORDER_FACTOR;
                    dialog.Top = dialog.Owner.Top + (dialog.Owner.ActualHeight - dialog.ActualHeight);
                    break;
                case DialogPosition.DIALOG_OWNER_TOP_LEFT:
                    dialog.WindowStartupLocation = WindowStartupLocation.Manual;
                    dialog.Left = dialog.Owner.Left - dialog.ActualWidth - VDConstants.DIALOG_POSITIONING_BORDER_FACTOR;
                    dialog.Top = dialog.Owner.Top;
                    break;
                case DialogPosition.DIALOG_OWNER_CENTERED_LEFT:
                    DialogOwnerCenteredLeft(dialog);
                    break;
                case DialogPosition.DIALOG_OWNER_BOTTOM_LEFT:
                    dialog.WindowStartupLocation = WindowStartupLocation.Manual;
                    dialog.Left = dialog.Owner.Left - dialog.ActualWidth - VDConstants.DIALOG_POSITIONING_BORDER_FACTOR;
                    dialog.Top = dialog.Owner.Top + (dialog.Owner.ActualHeight - dialog.ActualHeight);
                    break;
                default:
                    // intentionally left blank
                    break;
            }
        }

        /// <summary>
        /// Places the dialog against the owner's left edge, vertically centered. Example: owner Top
        /// 50, owner height 600, dialog height 200 give Top = 50 + 400/2 = 250.
        /// </summary>
        private void DialogOwnerCenteredLeft(DialogWindowBase dialog)
        {
            dialog.WindowStartupLocation = WindowStartupLocation.Manual;
            dialog.Left = dialog.Owner.Left - dialog.ActualWidth - VDConstants.DIALOG_POSITIONING_BORDER_FACTOR;
            dialog.Top = dialog.Owner.Top + (dialog.Owner.ActualHeight - dialog.ActualHeight) / 2;
        }

        private void DialogOwnerCenteredRight(DialogWindowBase dialog)
        {
            dialog.WindowStartupLocation = WindowStartupLocation.Manual;
            dialog.Left = dialog.Owner.Left + dialog.Owner.ActualWidth + VDConstants.DIALOG_POSITIONING_BORDER_FACTOR;
            dialog.Top = dialog.Owner.Top + (dialog.Owner.ActualHeight - dialog.ActualHeight) / 2;
        }

        /// <summary>
        /// Builds the dialog's container only to inspect it, checking that AllMolecules has zero
        /// capacity. It then deletes the container and caches the answer for the current
        /// special-page context, so later calls skip the build.
        /// </summary>
        public bool IsDialogEmpty(string dialogId)
        {
            var dialogIdInContext = GetDialogIdInContext(dialogId);
            bool isEmpty = false;
            if (_dialogsAreEmpty.TryGetValue(dialogIdInContext, out isEmpty))
            {
                return isEmpty;
            }

            var builder = _uiServices.GetUIBuilder() as IVDUIBuilder;
            var data = builder.GetDataForDialog(dialogId);

            var container = _uiServices.GetUIBuilder().BuildUI(data.DialogId);
            isEmpty = (container.AllMolecules.Capacity == 0);
            _dialogsAreEmpty.Add(dialogIdInContext, isEmpty);
            _uiServices.DeleteMoleculeContainer(dialogId);

            return isEmpty;
        }

        /// <summary>
        /// Returns false as soon as any listener of the resolved dialog id calculates no dialog
        /// (null). Without listeners the dialog always counts as needed.
        /// </summary>
        public bool IsDialogNeeded(string dialogId)
        {
            var builder = _uiServices.GetUIBuilder() as IVDUIBuilder;
            var data = builder.GetDataForDialog(dialogId);

            List<IVDDialogListener> listeners;
            if (_dialogListeners.TryGetValue(data.DialogId, out listeners))
            {
                foreach (IVDDialogListener listener in listeners)
                {
                    if (listener.CalculateDialogToDisplay(dialogId) == null)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Adding the same listener twice is allowed, and that listener is then called twice at
        /// each stage.
        /// </summary>
        public void AddDialogListener(string dialogId, IVDDialogListener listener)
        {
            List<IVDDialogListener> listeners;
            if (_dialogListeners.TryGetValue(dialogId, out listeners))
            {
                listeners.Add(listener);
            }
            else
            {
                listeners = new List<IVDDialogListener>();
                listeners.Add(listener);
                _dialogListeners.Add(dialogId, listeners);
            }
        }

        private bool IsValid(string dialogId)
        {
            return _uiServices.GetMoleculeContainer(dialogId).IsValid();
        }

        /// <summary>
        /// True when there are no listeners. Otherwise the first false stops the loop, and later
        /// listeners are not asked.
        /// </summary>
        private bool NotifyListenersAboutToLaunchDialog(string dialogId)
        {
            List<IVDDialogListener> listeners;
            if (_dialogListeners.TryGetValue(dialogId, out listeners))
            {
                foreach (IVDDialogListener listener in listeners)
                {
                    if (!listener.DialogIsOpening(dialogId))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void AllowListenersToUpdateDialogDataPriorToOpeningDialog(DialogData data)
        {
            List<IVDDialogListener> listeners;
            if (_dialogListeners.TryGetValue(data.DialogId, out listeners))
            {
                foreach (var listener in listeners)
                {
                    listener.AdjustDialogDataPriorToOpening(data.DialogId, data);
                }
            }
        }

        private void NotifyListenersCloseDialog(string dialogId, bool isOk)
        {
            List<IVDDialogListener> listeners;
            if (_dialogListeners.TryGetValue(dialogId, out listeners))
            {
                foreach (var listener in listeners)
                {
                    listener.DialogIsClosing(dialogId, isOk);
                }
            }
        }

        /// <summary>
        /// Any listener returning false keeps the dialog open, because the presenter's OnOk is then
        /// never called. The presenter is found only while LaunchDialog is showing this id.
        /// </summary>
        private void OnOk(string dialogId)
        {
            List<IVDDialogListener> listeners;
            if (_dialogListeners.TryGetValue(dialogId, out listeners))
            {
                foreach (IVDDialogListener listener in listeners)
                {
                    if (!listener.UserClickedOk(dialogId))
                    {
                        return;
                    }
                }
            }

            IDialogPresenter dialog;
            if (_openDialogs.TryGetValue(dialogId, out dialog))
            {
                dialog.OnOk();
            }
            else
            {
                ObrefenDebug.Assert(false, "Unable to find dialog window for " + dialogId);
            }
        }

        private void OnCancel(string dialogId)
        {
            IDialogPresenter dialog;
            if (_openDialogs.TryGetValue(dialogId, out dialog))
            {
                dialog.OnCancel();
            }
            else
            {
                ObrefenDebug.Assert(false, "Unable to find dialog window for " + dialogId);
            }
        }

        /// <summary>
        /// Sends only the LAUNCH_HELP request kind; no dialog id goes with it.
        /// </summary>
        private void OnHelp()
        {
            ActionData acData = new ActionData();
            acData.Request = ActionRequest.LAUNCH_HELP;
            IActionHandler actionHandler = _uiServices.GetActionCenter();
            actionHandler.TakeAction(acData);
        }

        /// <summary>
        /// Appends the presentation provider's suffix for the current special-pages context, so the
        /// cache key differs per context while the dialog id is unchanged.
        /// </summary>
        private string GetDialogIdInContext(string dialogId)
        {
            var presProvider = _uiServices.GetPresentationProvider() as IVDPresentationProvider;
            return dialogId + presProvider.GetSpecialPageSuffix(_uiServices.GetSpecialPagesServices().CurrentContext);
        }

        #region IActionTaker Members

        /// <summary>
        /// Returns true for each handled request. It returns false, after a debug assert, for
        /// unknown requests and for a calculated dialog with no listeners.
        /// </summary>
        public bool TakeAction(ActionData actionData)
        {
            switch (actionData.Request)
            {
                case ActionRequest.OPEN_DIALOG:
                    LaunchDialog(actionData.Dialog, actionData.Context);
                    return true;

                case ActionRequest.OPEN_CONDITIONAL_DIALOG:
                    // Compared with != true, so a setting that is null or false both open the
                    // dialog; only an explicit true hides it.
                    if ((_uiServices.GetSettingBool("hide-dialog", actionData.Dialog) != true))
                    {
                        LaunchDialog(actionData.Dialog, actionData.Context);
                    }
                    return true;
                case ActionRequest.HIDE_DIALOG:
                    // Stores true under the dialog id as the parameter, which
                    // OPEN_CONDITIONAL_DIALOG reads back.
                    _uiServices.SetSettingsBool(true, "hide-dialog", actionData.Dialog);
                    return true;

                case ActionRequest.OK_OUT_OF_CURRENT_DIALOG:
                    // Peek throws InvalidOperationException if no dialog is open.
                    OnOk(_openDialogStack.Peek());
                    return true;

                case ActionRequest.OK_OUT_OF_PARENT_DIALOG:
                    OnOk(actionData.Dialog);
                    return true;

                // Only the first listener is consulted, and the loop returns after it. A null
                // result opens nothing but still counts as handled. With no listeners, or an empty
                // list, control falls to the assert.
                case ActionRequest.CALCULATE_AND_OPEN_DIALOG:
                    List<IVDDialogListener> listenrers;
                    if (_dialogListeners.TryGetValue(actionData.Dialog, out listenrers))
                    {
                        foreach (var listener in listenrers)
                        {
                            string dialogId = listener.CalculateDialogToDisplay(actionData.Dialog);
                            if (dialogId != null)
                                LaunchDialog(dialogId, actionData.Context);

                            return true;
                        }
                    }
                    ObrefenDebug.Assert(false, "No listener registered to handle ActionRequest.CALCULATE_AND_OPEN_DIALOG for " + actionData.Dialog);
                    return false;

                default:
                    ObrefenDebug.Assert(false, "Unknown ActionData.Request: " + actionData.Request);
                    return false;
            }
        }

        #endregion
    }
}
