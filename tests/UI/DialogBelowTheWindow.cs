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
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Xunit;

namespace Tests.UI
{
    /// <summary>
    /// A dialog of a program's UI data, opened as DialogManager.LaunchDialog opens it, below its
    /// window (WPF, and LaunchDialog with it, doesn't load under Mono): the listener is asked, the
    /// dialog's container is built by XmlUIBuilder inside the group transaction, the user types
    /// into the bindings its tiles are given, and OK asks the listener, commits and closes. Option
    /// molecules (their data holds WPF types) are left out of the built container; the user's
    /// choice goes through the binding OptionMolecule makes for the feature the dialog names.
    /// As the action center's dialog opener (for the requests DialogManager takes), it opens the
    /// dialogs a handler or a molecule's action asks for this way (a dialog to calculate: the one
    /// its first listener names).
    /// </summary>
    internal sealed class DialogBelowTheWindow : IActionTaker
    {
        private readonly UIServices _uiServices;
        public IVDDialogListener Listener;
        public Action User;
        // The user cancels the dialogs it opens.
        public bool Cancels;

        public DialogBelowTheWindow(UIServices uiServices)
        {
            _uiServices = uiServices;
        }

        public bool TakeAction(ActionData actionData)
        {
            string dialogId = DialogToOpen(_uiServices, actionData);
            if (dialogId != null && Cancels)
            {
                Cancel(_uiServices, dialogId, User);
            }
            else if (dialogId != null)
            {
                Ok(_uiServices, dialogId, Listener, User);
            }
            return true;
        }

        // In the action center's place, for the dialog requests DialogManager takes.
        public static void OpenDialogsWith(UIServices uiServices, IActionTaker opener)
        {
            foreach (ActionRequest request in new[] { ActionRequest.OPEN_DIALOG, ActionRequest.OPEN_CONDITIONAL_DIALOG, ActionRequest.CALCULATE_AND_OPEN_DIALOG })
            {
                uiServices.GetActionCenter().RegisterAndReplaceActionTaker(request, opener);
            }
        }

        // The dialog DialogManager.TakeAction opens: the one its first listener calculates, a
        // conditional one unless the user hid it, else the one named; null for none.
        public static string DialogToOpen(UIServices uiServices, ActionData actionData)
        {
            List<IVDDialogListener> listeners;
            if (actionData.Request == ActionRequest.CALCULATE_AND_OPEN_DIALOG)
            {
                return Listeners(uiServices).TryGetValue(actionData.Dialog, out listeners) ? listeners.First().CalculateDialogToDisplay(actionData.Dialog) : null;
            }
            return actionData.Request == ActionRequest.OPEN_CONDITIONAL_DIALOG && uiServices.GetSettingBool("hide-dialog", actionData.Dialog) == true ? null : actionData.Dialog;
        }

        // DialogManager's listeners, by dialog.
        public static Dictionary<string, List<IVDDialogListener>> Listeners(UIServices uiServices)
        {
            return (Dictionary<string, List<IVDDialogListener>>)typeof(DialogManager).GetField("_dialogListeners", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(uiServices.GetDialogManager());
        }

        // The options of a container's option lists that carry an action, as OptionMoleculeData
        // reads them, each with the binding OptionMolecule makes for its list's feature; those the
        // feature (in the current non-job context) doesn't offer are left out.
        public static IEnumerable<Tuple<OptionFeatureDataBinding, OptionData>> Openers(UIServices uiServices, XElement uiData, string containerId)
        {
            XElement definitions = uiData.Element("option-definitions");
            foreach (XElement molecule in uiData.Element("containers").Elements("container").Single(c => (string)c.Attribute("id") == containerId).Descendants("option-molecule-data"))
            {
                FeatureIdentifierClr feature = FeatureIdentifierClr.ConstructFromXmlFeatureElement(molecule.Element("feature").Value);
                FeatureIdentifierClr context = (string)molecule.Parent.Attribute("job-context-only") == "true" ? null : uiServices.GetContextTracker().GetNonJobContext();
                if (uiServices.GetFeatureManagerProvider().GetFeatureSyntax(context != null ? new FeatureIdentifierClr(context, feature) : feature) != FeatureSyntax.OPTION)
                {
                    continue;
                }
                OptionFeatureDataBinding binding = new OptionFeatureDataBinding(feature, context, uiServices);
                bool dynamicValues, customValue;
                ImageData dynamicImage, customImage;
                ActionData customAction;
                List<OptionData> offered = molecule.Elements("options").SelectMany(options => DataUtility.ReadOptionsFromParentElement((string)options.Attribute("id"), definitions,
                    out dynamicValues, out dynamicImage, out customValue, out customImage, out customAction)).Where(option => binding.IsSupported() && binding.IsValueSupported(option.ValueEnum)).ToList();
                // OptionMolecule leaves out a list that needs two of its values where the printer has fewer.
                if ((string)molecule.Element("params")?.Attribute("feature-modifier") == "multiple-values-required" && offered.Count < 2)
                {
                    continue;
                }
                foreach (OptionData option in offered.Where(option => option.Action != null))
                {
                    yield return Tuple.Create(binding, option);
                }
            }
        }

        // ComboTileBase's choice: the option's value and its action, in one transaction.
        public static void Choose(UIServices uiServices, OptionFeatureDataBinding binding, OptionData option)
        {
            using (TransactionRefClr transaction = uiServices.GetOpenTransactionRefClr())
            {
                binding.SetCurrentValue(option.ValueEnum);
                uiServices.GetActionCenter().TakeAction(option.Action);
                transaction.Close(true);
            }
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
        // it from opening), used, and cancelled. (Under Mono DialogData reads no buttons, whose
        // images need WPF's high-contrast setting: the listeners aren't asked to adjust them.)
        public static void Cancel(UIServices uiServices, string dialogId, Action user = null)
        {
            List<IVDDialogListener> open;
            if (Listeners(uiServices).TryGetValue(dialogId, out open) && !open.All(listener => listener.DialogIsOpening(dialogId)))
            {
                return;
            }
            DialogData data = ((IVDUIBuilder)uiServices.GetUIBuilder()).GetDataForDialog(dialogId);
            Assert.NotNull(data);
            Listeners(uiServices).TryGetValue(data.DialogId, out open);
            if (data.Buttons != null)
            {
                open?.ForEach(listener => listener.AdjustDialogDataPriorToOpening(data.DialogId, data));
            }
            using (TransactionRefClr transaction = uiServices.GetTransactionServices().GetOpenGroupTransactionRef())
            {
                uiServices.GetUIBuilder().BuildUI(data.DialogId).Activate(false);
                user?.Invoke();
                open?.ForEach(listener => listener.ProcessDialogCancelBeforeRollingBackTransaction(data.DialogId));
                transaction.Close(false);
                open?.ForEach(listener => listener.DialogIsClosing(data.DialogId, false));
            }
            uiServices.DeleteMoleculeContainer(data.DialogId);
        }
    }
}
