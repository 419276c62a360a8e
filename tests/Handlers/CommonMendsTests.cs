/*
 * Each test builds a session whose extra printer state covers one rule. It then integrates a
 * single common handler or a BidiUtility, makes one change and asserts the result read back from
 * the model or the utility. The BiDi test checks that a refresh rate chosen in manual mode is
 * neither overridden nor changes the BiDi mode. The notification test checks that turning off the
 * last notification turns the sound off. The queue test checks which of the user's jobs show a
 * cancel button.
 */
using System;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.Handlers
{
    /// <summary>
    /// The common handlers and BidiUtility on the printer data where their rules went wrong: BiDi
    /// refresh in manual mode, job notification on a printer without one of its features, and the
    /// cancel button of the user's queued jobs.
    /// </summary>
    public class CommonMendsTests
    {
        [Fact]
        public void BiDiRefresh_InManualModeTheChosenRateStaysAndBiDiStaysManual()
        {
            // The BiDi mode is declared with manual-only as its first value, so the session starts
            // in manual mode. The printer-side refresh interval is declared as the integer 50.
            using (HandlerSession s = new HandlerSession()
                .Integer(FeatureEnum.COMMON_PS_REFRESH_INTERVAL, 50)
                .Option(FeatureEnum.COMMON_DV_ENABLE_BIDI, ValueEnum.COMMON_BE_MANUALLY_ONLY, ValueEnum.COMMON_BE_SMARTPOLLING, ValueEnum.COMMON_BE_AUTOMATIC)
                .Option(FeatureEnum.CLIENT_BI_IS_BIDI, ValueEnum.CLIENT_BE_SYNCHRONOUS, ValueEnum.CLIENT_BE_ASYNCHRONOUS)
                .Start())
            {
                s.Add(new BiDiRefreshHandler(s.UIServices));
                s.Integrate();
                IOptionFeatureManager refresh = s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.CLIENT_PS_DRIVER_REFRESH_INTERVAL));

                // The rate is set through the UI manager of the client refresh interval, the same
                // path a user's choice takes. Both the rate and the BiDi mode are read back
                // afterwards.
                refresh.SetCurrentValue(ValueEnum.CLIENT_BR_FAST);

                Assert.Equal(ValueEnum.CLIENT_BR_FAST, refresh.GetCurrentValue());
                Assert.Equal(ValueEnum.COMMON_BE_MANUALLY_ONLY, s.GetOption(FeatureEnum.COMMON_DV_ENABLE_BIDI));
            }
        }

        [Fact]
        public void JobNotification_AllOffTurnsTheSoundOffOnAPrinterWithoutTheAlteredJobsNotification()
        {
            // The first declared value is each feature's default: completion notification on,
            // error notification off and sound on. Turning completion off therefore leaves no
            // notification on.
            using (HandlerSession s = new HandlerSession()
                .Option(FeatureEnum.FEAT_NOTIFY_WHEN_COMPLETED, ValueEnum.NOTIFY_COMPLETED, ValueEnum.NOT_NOTIFY_COMPLETED)
                .Option(FeatureEnum.FEAT_NOTIFY_WHEN_COMPLETED_WITH_ERROR, ValueEnum.NOT_NOTIFY_ERROR, ValueEnum.NOTIFY_ERROR)
                .Option(FeatureEnum.FEAT_NOTIFICATION_SOUND, ValueEnum.NOTIFY_SOUND, ValueEnum.NOTIFY_WITHOUT_SOUND)
                .Start())
            {
                s.Add(new JobNotificationHandler(s.UIServices));
                s.Integrate();

                s.SetOption(FeatureEnum.FEAT_NOTIFY_WHEN_COMPLETED, ValueEnum.NOT_NOTIFY_COMPLETED);

                Assert.Equal(ValueEnum.NOTIFY_WITHOUT_SOUND, s.GetOption(FeatureEnum.FEAT_NOTIFICATION_SOUND));
            }
        }

        [Fact]
        public void JobQueue_TheUsersPendingJobCanBeCancelledAndAJobCancelledAlreadyCannot()
        {
            using (HandlerSession s = new HandlerSession()
                .Option(FeatureEnum.BIDI_DEVICECONNECTIONMEDIUMINFO, ValueEnum.BID_DEVICE_STATUS_ONLINE, ValueEnum.BID_DEVICE_STATUS_OFFLINE))
            {
                // ProductData.xml goes into the driver bag before Start, carrying a BELMERENLevel
                // capability, so it is already in place when the services are built.
                s.DriverProperties.SetBytes("ProductData.xml", System.Text.Encoding.UTF8.GetBytes(
                    "<ProductData><capabilities><BELMERENLevel>1.0</BELMERENLevel></capabilities></ProductData>"));
                s.Start();
                using (BidiUtility bidi = new BidiUtility(s.UIServices, s.DataModel, true))
                {
                    // Both jobs carry the current user's name, so ownership is the same and only
                    // the state differs. Job 12 is in state 3 with no reasons; job 13 is in state
                    // 5 with a job-canceled-by-user reason.
                    s.Model.ImportBELMERENJobStatus(
                        "<GetPrintJobsResponse><job-object-attributes>" +
                        "<value><job-id>12</job-id><job-name>Report.docx</job-name><job-originating-user-name>" + Environment.UserName + "</job-originating-user-name>" +
                        "<job-state>3</job-state></value>" +
                        "<value><job-id>13</job-id><job-name>Notes.docx</job-name><job-originating-user-name>" + Environment.UserName + "</job-originating-user-name>" +
                        "<job-state>5</job-state><job-state-reasons><value>job-printing</value><value>job-canceled-by-user</value></job-state-reasons></value>" +
                        "</job-object-attributes></GetPrintJobsResponse>");

                    // Find returns null for a name that is not in the queue, so a missing job
                    // fails these asserts with a NullReferenceException instead of an assertion
                    // message.
                    Assert.True(bidi.GetJobQueue().Find(job => job.JobName == "Report.docx").IsDeleteButtonVisible);
                    Assert.False(bidi.GetJobQueue().Find(job => job.JobName == "Notes.docx").IsDeleteButtonVisible);
                }
            }
        }
    }
}
