using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.Handlers
{
    /// <summary>
    /// 010's print-time pop-ups as 008's JMUIManager picks them, for jobs the sample printer's
    /// job types don't cover.
    /// </summary>
    public class ViewModelMendsTests
    {
        [Fact]
        public void SavedJobPopUp_ASavedJobPromptsInTheSavedJobWindow()
        {
            HandlerSession session = new HandlerSession();
            // A printer whose job types include saved job and test print.
            session.Option(FeatureEnum.SIMPLE_FEATURE_JOB_TYPE, ValueEnum.VALUE_JOB_TYPE_NORMAL_PRINT, ValueEnum.VALUE_JOB_TYPE_SAVED_JOB, ValueEnum.VALUE_JOB_TYPE_TEST_PRINT);
            using (HandlerSession s = session.Start())
            {
                SavedJobPopUpHandler popup = s.Add(new SavedJobPopUpHandler(s.UIServices, s.UserProperties));
                s.Integrate();
                IOptionFeatureManager jobType = s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.SIMPLE_FEATURE_JOB_TYPE));

                s.UserProperties.SetBool("DisplaySavedJobPrintTimePopup", true);
                s.UserProperties.SetString("JobType", jobType.GetDisplayStringForValue(ValueEnum.VALUE_JOB_TYPE_SAVED_JOB));
                Assert.True(popup.NeedToDisplayPopup());
                Assert.Equal("desktop-saved-job-main-window", popup.GetMainWindowId());
            }
        }
    }
}
