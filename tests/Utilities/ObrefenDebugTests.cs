/*
 * Installs RecordingFacilities through LowLevelFacilitiesAccess and calls
 * ObrefenDebug.AssertInNoninteractiveProcess with conditions that hold and fail. It checks that
 * only failures reach the facilities, carrying the condition's source text and the message. The
 * action the facilities return decides the outcome: ThrowException produces an
 * ApplicationException built from the title and message, and ResumeWithoutDebugger returns
 * normally. The installation is process-wide static state, so the test resets it in a finally
 * block and sits in its own collection.
 */
using System;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUtilities;
using Xunit;

namespace Tests.Utilities
{
    /// <summary>
    /// Tests in this collection never run in parallel with each other while the static facilities
    /// are swapped.
    /// </summary>
    [Collection("Low-level facilities")]
    public class ObrefenDebugTests
    {
        // Facilities as a hosting program injects them, keeping what they are told.
        private sealed class RecordingFacilities : ILowLevelFacilities
        {
            /// <summary>
            /// Hold the last failed assertion's condition text and message; both stay null until a
            /// failure is reported.
            /// </summary>
            public string Condition, Message;
            /// <summary>
            /// Returned as the final action of every failure, so a test changes it to switch
            /// between throwing and resuming.
            /// </summary>
            public AssertionActionEnumWRT Action;

            /// <summary>
            /// Always reports the assertion facility as enabled.
            /// </summary>
            public bool IsAssertionFacilityEnabled_ILLF() { return true; }

            /// <summary>
            /// Records what it is told and returns the fixed title "Assertion failed" with the
            /// message as the full text.
            /// </summary>
            public InitialAssertionProcessingResults InitialProcessingForFailedAssertion_ILLF(string sManagedCodeCondition, AssertionTypeEnumWRT eAssertionType, string sMessage, string sMemberName, string sSourceFilePath, int iSourceLineNumber)
            {
                Condition = sManagedCodeCondition;
                Message = sMessage;
                return new InitialAssertionProcessingResults { AssertionTitle = "Assertion failed", FullAssertionMessage = sMessage };
            }

            /// <summary>
            /// Passes the first step's title and message through unchanged and adds the action
            /// currently set in Action.
            /// </summary>
            public FinalAssertionResults ReportAndRequestActionForFailedAssertion_ILLF(InitialAssertionProcessingResults initial, bool fAssertionFiredFromCpp)
            {
                return new FinalAssertionResults { AssertionTitle = initial.AssertionTitle, FullAssertionMessage = initial.FullAssertionMessage, FinalAction = Action };
            }

            /// <summary>
            /// Returns null defaults whatever is asked.
            /// </summary>
            public DefaultsAndOverridesForAssertionAction GetDefaultsAndOverridesForAssertionAction_ILLF(AssertionActionEnumWRT eSuggestedDefaultAction, bool fIsAssertionActionRequestAllowed, bool fUserInputIsPossible, bool fMessageDialogPossible, bool fAssertionFiredFromCpp) { return null; }
            public void LogErr_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void LogFlow1_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void LogFlow2_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void LogFlow3_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void Log1_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void Log2_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void Log3_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void Log4_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void Log5_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void Assert_ILLF(bool manangedCodecondition, string sMessage, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void Assert_ILLF(bool manangedCodecondition, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            /// <summary>
            /// Both Verify overloads return the condition unchanged and record nothing.
            /// </summary>
            public bool Verify_ILLF(bool manangedCodecondition, string sMessage, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { return manangedCodecondition; }
            public bool Verify_ILLF(bool manangedCodecondition, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { return manangedCodecondition; }
            public void Unreachable_ILLF(string sMessage, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void Unreachable_ILLF(string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void NotYetImplemented_ILLF(string sMessage, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void NotYetImplemented_ILLF(string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void NotYetImplementedCondition_ILLF(bool manangedCodecondition, string sMessage, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            public void NotYetImplementedCondition_ILLF(bool manangedCodecondition, string sMemberName, string sSourceFilePath, int iSourceLineNumber) { }
            /// <summary>
            /// Both context helpers return empty strings.
            /// </summary>
            public string GetContextInformationWithNoStackForDebugging_ILLF(string sMemberName, string sSourceFilePath, int iSourceLineNumber) { return ""; }
            public string GetFullContextDescriptionForDebugging_ILLF(string sMemberName, string sSourceFilePath, int iSourceLineNumber) { return ""; }
            public void MessageBoxForDebuggingOnly_ILLF(string sMessage, string sCaption) { }
        }

        [Fact]
        public void AFailedAssertionIsReportedToTheInjectedFacilitiesWhichChooseTheAction()
        {
            // Starts with ThrowException, so the first failure below must throw.
            RecordingFacilities facilities = new RecordingFacilities { Action = AssertionActionEnumWRT.ThrowException };
            // Replaces the process-wide facilities; the finally block below restores null.
            LowLevelFacilitiesAccess.InitializeLowLevelFacilitiesAccess(facilities);
            try
            {
                int iQueues = 0;
                ObrefenDebug.AssertInNoninteractiveProcess(iQueues == 0);   // a condition that holds is not reported
                // Message still null shows that the holding condition was never passed on.
                Assert.Null(facilities.Message);

                ApplicationException e = Assert.Throws<ApplicationException>(() => ObrefenDebug.AssertInNoninteractiveProcess(iQueues == 1, "no queue"));

                // The facilities receive the argument's source text, not its value false.
                Assert.Equal("iQueues == 1", facilities.Condition);
                // The message joins the title and the full message with a newline: "Assertion
                // failed" + "\n" + "no queue".
                Assert.Equal("Assertion failed\nno queue", e.Message);
                // With this action the next failure is reported but returns without throwing, so
                // the call below completing proves no exception was raised.
                facilities.Action = AssertionActionEnumWRT.ResumeWithoutDebugger;
                ObrefenDebug.AssertInNoninteractiveProcess(false, "resumed");
                // The resumed failure was still recorded.
                Assert.Equal("resumed", facilities.Message);
            }
            finally
            {
                // Leaves no recording facilities installed for later tests.
                LowLevelFacilitiesAccess.InitializeLowLevelFacilitiesAccess(null);
            }
        }
    }
}
