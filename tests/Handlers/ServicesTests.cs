/*
 * These tests cover the services that UIServices gives handlers: display strings and their
 * overrides, the string-request listeners, the action centre, dialogs, images and settings, plus
 * the units and job-notes handlers that answer only through those services. Each test builds a
 * HandlerSession, starts it, adds any handler under test, calls Integrate, and then asserts on
 * what the managers return. The string test writes its override file into DriverProperties before
 * calling Start. The action and dialog tests depend on the UiInitialized flag, so they set it
 * before the requests that need it.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.Handlers
{
    /// <summary>
    /// The services UIServices hands the handlers: strings, images, actions, dialogs and settings,
    /// and the small handlers that only answer through them (units, job notes).
    /// </summary>
    public class ServicesTests
    {
        /// <summary>
        /// Listens to both string requests and dialogs and logs what it hears into Heard, so a test
        /// can compare the exact sequence with an expected array.
        /// </summary>
        private sealed class Recorder : IStringRequestListener, IVDDialogListener
        {
            public readonly List<string> Heard = new List<string>();
            /// <summary>
            /// Returned by CalculateDialogToDisplay. None of the tests here set it, so that call
            /// returns null.
            /// </summary>
            public string DialogToDisplay;

            public void ProcessStringRequestValueChanged(StringRequest request, string displayString) { Heard.Add(displayString); }
            public bool DialogIsOpening(string dialogId) { Heard.Add("opening " + dialogId); return false; }
            public void DialogIsClosing(string dialogId, bool isOk) { }
            public bool UserClickedOk(string dialogId) { return true; }
            /// <summary>
            /// Logs as "calculate " plus the dialog id. The dialogs test expects this to be the
            /// listener's only entry after both dialog actions.
            /// </summary>
            public string CalculateDialogToDisplay(string dialogId) { Heard.Add("calculate " + dialogId); return DialogToDisplay; }
            public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data) { }
            public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId) { }
        }

        [Fact]
        public void Strings_AProductOverrideReplacesTheValueStringAndAFailedRequestClearsIt()
        {
            using (HandlerSession s = new HandlerSession())
            {
                // The orientation feature and the landscape value, converted to their CPSS
                // strings, become the override's context and keyword attributes. The override
                // matches only that feature and value pair.
                string feature = FeatureIdClr.GetCpssStringFromFeatureEnum(FeatureEnum.FEAT_MS_ORIENTATION);
                string value = ValueIdClr.GetCpssStringFromValueEnum(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);
                // Maps the orientation/landscape pair to IDS_TRAY_2. The file is written before
                // s.Start() in this test.
                s.DriverProperties.SetBytes("ProductStringOverrides.xml", Encoding.UTF8.GetBytes(
                    "<overrides><override context=\"" + feature + "\" keyword=\"" + value + "\">IDS_TRAY_2</override></overrides>"));
                s.Start();
                StringRequestManager strings = s.UIServices.GetStringRequestManager();

                StringData landscape = new StringData("IDS_TRAY_1", StringRequest.NONE);
                // The StringData names IDS_TRAY_1, but landscape matches the override, so the
                // display string is the text loaded for IDS_TRAY_2.
                Assert.True(strings.UpdateDisplayString(landscape, new FeatureIdentifierClr(FeatureEnum.FEAT_MS_ORIENTATION), ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE));
                Assert.Equal(strings.LoadString("IDS_TRAY_2"), landscape.DisplayString);
                StringData portrait = new StringData("IDS_TRAY_1", StringRequest.NONE);
                // Portrait is not in the override file, so the StringData keeps its own IDS_TRAY_1
                // text.
                Assert.True(strings.UpdateDisplayString(portrait, new FeatureIdentifierClr(FeatureEnum.FEAT_MS_ORIENTATION), ValueEnum.VAL_MS_ORIENTATION_PORTRAIT));
                Assert.Equal(strings.LoadString("IDS_TRAY_1"), portrait.DisplayString);

                // A request no handler answers leaves no stale text.
                StringData unanswered = new StringData("IDS_TRAY_1", StringRequest.FINISHING);
                // Pre-fills the text so the next assert shows that a false result also empties
                // DisplayString rather than leaving the old value.
                unanswered.SetDisplayString("stale");
                Assert.False(strings.UpdateDisplayString(unanswered));
                Assert.Equal("", unanswered.DisplayString);
            }
        }

        [Fact]
        public void Units_TheRangeTextFollowsTheMeasurementUnitAndListenersHearTheChange()
        {
            using (HandlerSession s = new HandlerSession().Start())
            {
                // The handler must be added before Integrate, or no handler answers
                // UNITS_RANGE_IN_PARENS.
                s.Add(new UnitsHandler(s.UIServices));
                s.Integrate();
                StringRequestManager strings = s.UIServices.GetStringRequestManager();
                Recorder recorder = new Recorder();
                // The recorder is registered before the first update. Even so, the later assert
                // shows it heard only the unit change, not the direct UpdateDisplayString call.
                strings.RegisterStringRequestListener(StringRequest.UNITS_RANGE_IN_PARENS, recorder);

                StringData range = new StringData("IDS_INCHES_RANGE_IN_PARENS", StringRequest.UNITS_RANGE_IN_PARENS);
                // The session's default unit gives the inches text.
                Assert.True(strings.UpdateDisplayString(range));
                Assert.Equal(strings.LoadString("IDS_INCHES_RANGE_IN_PARENS"), range.DisplayString);

                // The settings' metric switch sets the same unit.
                s.UIServices.SetSettingsBool(true, "is-metric-units");
                // Setting the "is-metric-units" settings bool moves the measurement-unit option to
                // millimeters.
                Assert.Equal(ValueEnum.VAL_UNITS_MILLIMETERS, s.GetOption(FeatureEnum.FEAT_SYSTEM_MEASUREMENT_UNIT));
                // Exactly one notification arrives, carrying the millimeter range text, and the
                // setting then reads back as true.
                Assert.Equal(new[] { strings.LoadString("IDS_MM_RANGE_IN_PARENS") }, recorder.Heard);
                Assert.True(s.UIServices.GetSettingBool("is-metric-units"));
            }
        }

        [Fact]
        public void JobNotes_TheFeatureSetIsSupportedOnlyWithTheJobNotesFeature()
        {
            // An empty list of saved and changed settings is enough, because support is decided by
            // the driver's features.
            FeatureSetItem jobNotes = new FeatureSetItem(FeatureSetEnum.FS_JOB_NOTES, new List<SavedAndChangedSettingsFeatureInfo>());
            // The AdvancedFinishingDriver session reports job notes as unsupported, while the
            // default driver in the second session reports them as supported.
            using (HandlerSession s = new HandlerSession(HandlerSession.AdvancedFinishingDriver).Start())
            {
                s.Add(new JobNotesHandler(s.UIServices));
                Assert.False(s.UIServices.GetFeatureSetSupportManager().IsFeatureSetSupported(jobNotes));
            }
            using (HandlerSession s = new HandlerSession().Start())
            {
                s.Add(new JobNotesHandler(s.UIServices));
                Assert.True(s.UIServices.GetFeatureSetSupportManager().IsFeatureSetSupported(jobNotes));
            }
        }

        [Fact]
        public void Actions_OnlyEarlyActionsRunBeforeTheWindowIsInitialized()
        {
            using (HandlerSession s = new HandlerSession().Start())
            {
                ActionData hide = new ActionData() { Request = ActionRequest.HIDE_DIALOG, Dialog = "pad-printing-alert" };
                // While UiInitialized is false, a HIDE_DIALOG request is refused unless the action
                // is flagged CanExecuteBeforeUiInitialization. The same ActionData is then flagged
                // and accepted.
                Assert.False(s.UIServices.GetActionCenter().TakeAction(hide));
                hide.CanExecuteBeforeUiInitialization = true;
                Assert.True(s.UIServices.GetActionCenter().TakeAction(hide));
                s.UIServices.UiInitialized = true;
                // A SCAN request returns false in this session even after the UI is marked
                // initialized.
                Assert.False(s.UIServices.GetActionCenter().TakeAction(new ActionData() { Request = ActionRequest.SCAN }));
            }
        }

        [Fact]
        public void Dialogs_AHiddenConditionalDialogStaysClosedAndACalculatedDialogAsksItsListener()
        {
            using (HandlerSession s = new HandlerSession().Start())
            {
                // Set first, because actions without the early flag are refused before
                // initialization.
                s.UIServices.UiInitialized = true;
                Recorder listener = new Recorder();
                s.UIServices.GetDialogManager().AddDialogListener("pad-printing-alert", listener);

                // Hides the dialog. An OPEN_CONDITIONAL_DIALOG request still returns true, but the
                // listener logs no "opening" entry, so the hidden dialog was not opened.
                s.UIServices.GetActionCenter().TakeAction(new ActionData() { Request = ActionRequest.HIDE_DIALOG, Dialog = "pad-printing-alert" });
                Assert.True(s.UIServices.GetActionCenter().TakeAction(new ActionData() { Request = ActionRequest.OPEN_CONDITIONAL_DIALOG, Dialog = "pad-printing-alert" }));
                // The calculate request asks the registered listener which dialog to show, and the
                // call returns true.
                Assert.True(s.UIServices.GetActionCenter().TakeAction(new ActionData() { Request = ActionRequest.CALCULATE_AND_OPEN_DIALOG, Dialog = "pad-printing-alert" }));
                Assert.Equal(new[] { "calculate pad-printing-alert" }, listener.Heard);
                // A dialog with no registered listener makes CALCULATE_AND_OPEN_DIALOG return
                // false.
                Assert.False(s.UIServices.GetActionCenter().TakeAction(new ActionData() { Request = ActionRequest.CALCULATE_AND_OPEN_DIALOG, Dialog = "no-listener-dialog" }));

                // The choice is kept for the printer model, so the next session keeps it hidden.
                Assert.True(new VoyagerDesktopUIServices.ViewModel.UserPreferences(s.DriverProperties.GetString("ProductModelName")).IsDialogHidden("pad-printing-alert"));
            }
        }

        [Fact]
        public void Images_ADirectRequestIsItsSourceAndAnUnhandledRequestHasNoImage()
        {
            using (HandlerSession s = new HandlerSession().Start())
            {
                ImageRequestManager images = s.UIServices.GetImageRequestManager();
                // A Direct request returns its Source unchanged as the file name.
                Assert.Equal("Paper_24_Type_use-ready.png", images.GetImageFilename(new ImageData() { Request = ImageRequest.Direct, Source = "Paper_24_Type_use-ready.png" }));
                // FOLDING has no image in this session, so the result is null.
                Assert.Null(images.GetImageFilename(new ImageData() { Request = ImageRequest.FOLDING }));
            }
        }
    }
}
