using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Xunit;

namespace Tests.UI010
{
    /// <summary>
    /// A dialog of a program's UI data, opened as DialogManager.LaunchDialog opens it, below its
    /// window (WPF, and LaunchDialog with it, doesn't load under Mono): the listener is asked, the
    /// dialog's container is built by XmlUIBuilder inside the group transaction, the user types
    /// into the bindings its tiles are given, and OK asks the listener, commits and closes. Option
    /// molecules (their data holds WPF types) are left out of the built container; the user's
    /// choice goes through the binding OptionMolecule makes for the feature the dialog names.
    /// As the action center's dialog opener, it opens the dialogs a handler or a button asks for this
    /// way (a dialog to calculate, as DialogManager takes it: the one its first listener names).
    /// </summary>
    internal sealed class DialogBelowTheWindow : IActionTaker
    {
        private readonly UIServices _uiServices;
        public IVDDialogListener Listener;
        public Action User;

        public DialogBelowTheWindow(UIServices uiServices)
        {
            _uiServices = uiServices;
        }

        public bool TakeAction(ActionData actionData)
        {
            string dialogId = actionData.Dialog;
            if (actionData.Request == ActionRequest.CALCULATE_AND_OPEN_DIALOG)
            {
                dialogId = Listeners(_uiServices)[dialogId][0].CalculateDialogToDisplay(dialogId);
            }
            Ok(_uiServices, dialogId, Listener, User);
            return true;
        }

        public static Dictionary<string, List<IVDDialogListener>> Listeners(UIServices uiServices)
        {
            return (Dictionary<string, List<IVDDialogListener>>)typeof(DialogManager)
                .GetField("_dialogListeners", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(uiServices.GetDialogManager());
        }

        // The program's UI data as its UI manager loads it, its option molecules left out.
        public static Stream ProgramUIDataWithoutOptions(Assembly program, string name)
        {
            XDocument uiData = XDocument.Load(new ResourceManager(program.GetName().Name + ".g", program).GetStream(name));
            uiData.Descendants("option-molecule-data").Select(data => data.Parent).Remove();
            MemoryStream stream = new MemoryStream();
            uiData.Save(stream);
            stream.Position = 0;
            return stream;
        }

        // OptionMolecule.SetDataBinding: the feature the container's option molecule names, in the
        // current non-job context (an option feature gets an option binding, a boolean one a
        // boolean binding).
        public static T OptionBinding<T>(UIServices uiServices, Assembly program, string uiDataName, string containerId, string feature) where T : DataBindingBase
        {
            XElement container = XDocument.Load(new ResourceManager(program.GetName().Name + ".g", program).GetStream(uiDataName)).Root.Element("containers")
                .Elements("container").Single(element => (string)element.Attribute("id") == containerId);
            FeatureIdentifierClr named = FeatureIdentifierClr.ConstructFromXmlFeatureElement(container.Descendants("option-molecule-data").Elements("feature").Select(element => element.Value).Single(value => value == feature));
            FeatureIdentifierClr context = uiServices.GetContextTracker().GetNonJobContext();
            DataBindingBase binding = typeof(T) == typeof(BooleanFeatureDataBinding) ? (DataBindingBase)new BooleanFeatureDataBinding(named, context, uiServices) : new OptionFeatureDataBinding(named, context, uiServices);
            Assert.True(binding.IsSupported());
            return (T)binding;
        }

        public static void Ok(UIServices uiServices, string dialogId, IVDDialogListener listener, Action user)
        {
            Assert.True(listener == null || listener.DialogIsOpening(dialogId));
            DialogData data = ((IVDUIBuilder)uiServices.GetUIBuilder()).GetDataForDialog(dialogId);
            Assert.NotNull(data);
            using (TransactionRefClr transaction = uiServices.GetTransactionServices().GetOpenGroupTransactionRef())
            {
                MoleculeContainer container = uiServices.GetUIBuilder().BuildUI(data.DialogId);
                container.Activate(false);
                user();
                Assert.True(listener == null || listener.UserClickedOk(data.DialogId));
                transaction.Close(true);
                listener?.DialogIsClosing(data.DialogId, true);
            }
            uiServices.DeleteMoleculeContainer(data.DialogId);
        }

        // Opened with the dialog manager's listeners, as LaunchDialog asks them (unless one keeps
        // it from opening), and cancelled.
        public static void Cancel(UIServices uiServices, string dialogId)
        {
            Dictionary<string, List<IVDDialogListener>> listeners = (Dictionary<string, List<IVDDialogListener>>)typeof(DialogManager)
                .GetField("_dialogListeners", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(uiServices.GetDialogManager());
            if (!listeners[dialogId].All(listener => listener.DialogIsOpening(dialogId)))
            {
                return;
            }
            DialogData data = ((IVDUIBuilder)uiServices.GetUIBuilder()).GetDataForDialog(dialogId);
            Assert.NotNull(data);
            List<IVDDialogListener> open;
            listeners.TryGetValue(data.DialogId, out open);
            open?.ForEach(listener => listener.AdjustDialogDataPriorToOpening(data.DialogId, data));
            using (TransactionRefClr transaction = uiServices.GetTransactionServices().GetOpenGroupTransactionRef())
            {
                uiServices.GetUIBuilder().BuildUI(data.DialogId).Activate(false);
                open?.ForEach(listener => listener.ProcessDialogCancelBeforeRollingBackTransaction(data.DialogId));
                transaction.Close(false);
                open?.ForEach(listener => listener.DialogIsClosing(data.DialogId, false));
            }
            uiServices.DeleteMoleculeContainer(data.DialogId);
        }
    }
}
