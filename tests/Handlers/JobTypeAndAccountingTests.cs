/*
 * Drives print-time pop-up handlers and the job type handler through a HandlerSession. Each test
 * starts a session; some add a handler and call Integrate, then set features through the session's
 * model or the feature manager provider. They check the handler's decisions, its window ids, and
 * the user properties or name-value pairs it returns. Secrets are checked in encoded form: the raw
 * text must not be returned, and DataEncrypter.Base64DecodeUnicodeString must give it back. The
 * fax test declares its recipient features on the session before calling Start.
 */
using System;
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using VoyagerDesktopUtilities.PrintTicketUtilities;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.Handlers
{
    /// <summary>
    /// Job type and accounting: 008's print-time pop-ups as JMUIManager picks them (007's
    /// accounting codes handler is tested on 007's own model, in QueueSettings).
    /// </summary>
    public class JobTypeAndAccountingTests
    {
        [Fact]
        public void SecurePrint_ThePopUpIsNeededInPasswordModeAndReturnsThePinEncoded()
        {
            // With the session's default driver the secure-print pop-up is needed.
            using (HandlerSession s = new HandlerSession().Start())
            {
                SecurePrintPopUpHandler popup = new SecurePrintPopUpHandler(s.UIServices, s.UserProperties);
                Assert.True(popup.NeedToDisplayPopup());
                Assert.Equal("desktop-secure-print-main-window", popup.GetMainWindowId());

                List<Tuple<string, string>> returned = new List<Tuple<string, string>>();
                // With no PIN set, GetUserEnteredData adds no pairs.
                popup.GetUserEnteredData(returned);
                Assert.Empty(returned);

                using (BytesFeatureRefClr pin = (BytesFeatureRefClr)s.Model.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.FTR_JOB_PASSWORD)))
                {
                    // Once the PIN is written as UTF-8 bytes, the call returns true with a single
                    // job-password pair.
                    pin.SetCurrentBytesValueWithStringToUtf8Buffer("2468");
                }
                Assert.True(popup.GetUserEnteredData(returned));
                Tuple<string, string> password = Assert.Single(returned);
                Assert.Equal("job-password", password.Item1);
                // The returned value must differ from the PIN yet decode to it.
                Assert.NotEqual("2468", password.Item2);
                Assert.Equal("2468", DataEncrypter.Base64DecodeUnicodeString(password.Item2));
            }
        }

        [Fact]
        public void SecurePrint_NoPopUpWithoutPasswordMode()
        {
            using (HandlerSession s = new HandlerSession(HandlerSession.AdvancedFinishingDriver).Start())
            {
                // The advanced finishing driver gives no secure-print pop-up.
                Assert.False(new SecurePrintPopUpHandler(s.UIServices, s.UserProperties).NeedToDisplayPopup());
            }
        }

        [Fact]
        public void JobType_DelayedPrintStartsAtMidnightAndTheSavedJobDialogRemembersToUseTheDocumentName()
        {
            FeatureIdentifierClr saveName = new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_SAVE_DISPOSITION, FeatureEnum.FEAT_SAVE_INFO, 0, FeatureEnum.FEAT_SAVE_NAME);
            using (HandlerSession s = new HandlerSession().Start())
            {
                JobTypeHandler handler = s.Add(new JobTypeHandler(s.UIServices, s.UserProperties));
                s.Integrate();

                // Choosing delayed print must set the hold-until time to 00:00 UTC, checked with
                // CompareTo equal to 0.
                s.SetOption(FeatureEnum.FEAT_JOB_TYPE, ValueEnum.VAL_JOB_TYPE_DELAYED_PRINT);
                IDateTimeFeatureManager holdUntil = s.UIServices.GetFeatureManagerProvider().GetDateTimeFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_HOLD_UNTIL_TIME));
                UtcTimeClr midnight = new UtcTimeClr();
                midnight.SetUtcHoursAndMinutes(0, 0);
                Assert.Equal(0, midnight.CompareTo(holdUntil.GetCurrentValue()));

                Assert.True(handler.DialogIsOpening("saved-job-dialog"));
                // With no save name, OK on the saved-job dialog sets the use-document-name flag;
                // after a name is typed, a second OK clears it.
                Assert.True(handler.UserClickedOk("saved-job-dialog"));
                Assert.True(s.UserProperties.GetBool(JobTypeHandler.USE_DOCUMENT_NAME_FOR_JOB));
                s.UIServices.GetFeatureManagerProvider().GetStringFeatureManager(saveName).SetCurrentValue("Quarterly");
                Assert.True(handler.UserClickedOk("saved-job-dialog"));
                Assert.False(s.UserProperties.GetBool(JobTypeHandler.USE_DOCUMENT_NAME_FOR_JOB));
            }
        }
        [Fact]
        public void SavedJobPopUp_AStoreInFolderJobPromptsAndReturnsTheNameTheTicketsMailboxAndTheEncodedPasscode()
        {
            FeatureIdentifierClr saveName = new FeatureIdentifierClr(FeatureEnum.COMPLEX_FEATURE_JOB_SAVE, FeatureEnum.COMPLEX_FEATURE_JOB_SAVE_DETAILS, FeatureEnum.SIMPLE_FEATURE_SAVED_JOB_NAME);
            FeatureIdentifierClr passcode = new FeatureIdentifierClr(FeatureEnum.COMPLEX_FEATURE_JOB_SAVE, FeatureEnum.COMPLEX_FEATURE_JOB_SAVE_DETAILS, FeatureEnum.SIMPLE_FEATURE_SAVED_JOB_PASSCODE);
            using (HandlerSession s = new HandlerSession().Start())
            {
                SavedJobPopUpHandler popup = s.Add(new SavedJobPopUpHandler(s.UIServices, s.UserProperties));
                s.Integrate();
                IOptionFeatureManager jobType = s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.SIMPLE_FEATURE_JOB_TYPE));

                s.UserProperties.SetBool("DisplaySavedJobPrintTimePopup", true);
                // The job type is stored as its display string, so the handler must compare
                // display strings and not enum values.
                s.UserProperties.SetString("JobType", jobType.GetDisplayStringForValue(ValueEnum.VAL_UNSPECIFIED));
                Assert.False(popup.NeedToDisplayPopup());
                // NeedToDisplayPopup also clears DisplaySavedJobPrintTimePopup, so the flag is set
                // to true again before the second check.
                Assert.False(s.UserProperties.GetBool("DisplaySavedJobPrintTimePopup"));

                // The ticket's mailbox, of the printer's 1 to 100.
                s.UIServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.COMPLEX_FEATURE_JOB_SAVE, FeatureEnum.COMPLEX_FEATURE_JOB_SAVE_DETAILS, 0u, FeatureEnum.SIMPLE_FEATURE_MAILBOX_CREATE_MAILBOX_NUM)).SetCurrentValue(42);
                s.UserProperties.SetBool("DisplaySavedJobPrintTimePopup", true);
                s.UserProperties.SetString("JobType", jobType.GetDisplayStringForValue(ValueEnum.VALUE_JOB_TYPE_SAVED_FILE_IN_MAILBOX));
                Assert.True(popup.NeedToDisplayPopup());
                Assert.Equal("desktop-store-file-in-folder-main-window", popup.GetMainWindowId());

                s.UIServices.GetFeatureManagerProvider().GetStringFeatureManager(saveName).SetCurrentValue("Minutes");
                using (BytesFeatureRefClr pin = (BytesFeatureRefClr)s.Model.GetManagedFeatureRef(passcode))
                {
                    pin.SetCurrentBytesValueWithStringToUtf8Buffer("1357");
                }
                // OnOk copies the save name, the mailbox number as text (42 gives "42") and the
                // encoded passcode into the user properties.
                popup.OnOk();
                Assert.Equal("Minutes", s.UserProperties.GetString("save-name"));
                Assert.Equal("42", s.UserProperties.GetString("save-location-mailbox-number"));
                Assert.Equal("1357", DataEncrypter.Base64DecodeUnicodeString(s.UserProperties.GetString("save-password")));
            }
        }

        [Fact]
        public void FaxPopUp_ReportsTheUserHasChangedTheDataOnceTheJobsRecipientsChange()
        {
            // The job's fax recipient list, as the fax handler and the recipients summary use it.
            HandlerSession session = new HandlerSession();
            // Both features are declared on the session before Start.
            session.DataModel.AddFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FEATURE_RECIPIENTLIST));
            session.DataModel.AddStringFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FEATURE_RECIPIENTLIST, FeatureEnum.FEATURE_NAME), "");
            using (HandlerSession s = session.Start())
            {
                FaxPopUpHandler popup = s.Add(new FaxPopUpHandler(s.DataModel, s.UIServices, s.UserProperties));
                s.Integrate();
                Assert.True(popup.NeedToDisplayPopup());
                Assert.Equal("desktop-fax-main-window", popup.GetMainWindowId());
                // With no recipient on the job, GetUserEnteredData reports no change.
                Assert.False(popup.GetUserEnteredData(new List<Tuple<string, string>>()));

                // The fax screen adds a recipient to the job.
                s.UIServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FEATURE_RECIPIENTLIST, 0, FeatureEnum.FEATURE_NAME)).SetCurrentValue("Accounts");

                // After a recipient name is written at index 0, the handler reports changed data
                // and asks for the print ticket back.
                Assert.True(popup.GetUserEnteredData(new List<Tuple<string, string>>()));
                Assert.True(popup.NeedToReturnPrintTicket());
            }
        }
    }
}
