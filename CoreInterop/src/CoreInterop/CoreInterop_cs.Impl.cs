using System;
using System.Diagnostics;
using System.Text;

namespace CoreInterop
{
    /// <summary>
    /// The debugging members of the low-level facilities: context descriptions built from the
    /// caller's location and the execution contexts entered, and the debugging message output.
    /// </summary>
    public partial class LowLevelUtilitiesForCSharp
    {
        private static bool s_fWarmupMode;

        internal static bool WarmupMode
        {
            get { return s_fWarmupMode; }
            set { s_fWarmupMode = value; }
        }

        /// <summary>
        /// "member (file:line)" and the innermost execution context.
        /// </summary>
        public static string GetContextInformationWithNoStackForDebugging(string sMemberName, string sSourceFilePath, int iSourceLineNumber)
        {
            StringBuilder oText = new StringBuilder();
            oText.Append(sMemberName).Append(" (").Append(sSourceFilePath).Append(':').Append(iSourceLineNumber).Append(')');
            int eContext = ExecutionContextLifetime.MostRecent;
            if (eContext != 0)
            {
                oText.Append(" in context ").Append((Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum)eContext);
            }
            return oText.ToString();
        }

        /// <summary>
        /// The context information followed by the managed call stack.
        /// </summary>
        public static string GetFullContextDescriptionForDebugging(string sMemberName, string sSourceFilePath, int iSourceLineNumber)
        {
            return GetContextInformationWithNoStackForDebugging(sMemberName, sSourceFilePath, iSourceLineNumber) + Environment.NewLine + Environment.StackTrace;
        }

        /// <summary>
        /// Debugging output only: the message goes to the attached trace listeners.
        /// </summary>
        public static void MessageBoxForDebuggingOnlyImpl(string sMessage, string sCaption)
        {
            Trace.WriteLine(sCaption + ": " + sMessage);
        }

        public virtual string GetContextInformationWithNoStackForDebugging_ILLF(string sMemberName, string sSourceFilePath, int iSourceLineNumber)
        {
            return GetContextInformationWithNoStackForDebugging(sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        public virtual string GetFullContextDescriptionForDebugging_ILLF(string sMemberName, string sSourceFilePath, int iSourceLineNumber)
        {
            return GetFullContextDescriptionForDebugging(sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        public virtual void MessageBoxForDebuggingOnly_ILLF(string sMessage, string sCaption)
        {
            MessageBoxForDebuggingOnlyImpl(sMessage, sCaption);
        }

        /// <summary>
        /// Describes a failed assertion: its kind as the title, the message with the condition
        /// and where it failed as the full message, the message alone for a toast.
        /// </summary>
        private VoyagerDesktopUtilities.InitialAssertionProcessingResults InitialProcessingForFailedAssertion(string sManagedCodeCondition, VoyagerDesktopUtilities.AssertionTypeEnumWRT eAssertionType, string sMessage, string sMemberName, string sSourceFilePath, int iSourceLineNumber)
        {
            return new VoyagerDesktopUtilities.InitialAssertionProcessingResults
            {
                AssertionType = eAssertionType,
                AssertionTitle = eAssertionType + " failed",
                FullAssertionMessage = (sMessage ?? "") + Environment.NewLine + (sManagedCodeCondition ?? "") + Environment.NewLine + GetContextInformationWithNoStackForDebugging(sMemberName, sSourceFilePath, iSourceLineNumber),
                ToastMessage = sMessage ?? ""
            };
        }

        /// <summary>
        /// Logs the failed assertion and continues: no dialog offers another action.
        /// </summary>
        private VoyagerDesktopUtilities.FinalAssertionResults ReportAndRequestActionForFailedAssertion(VoyagerDesktopUtilities.InitialAssertionProcessingResults initialAssertionProcessingResults, bool fAssertionFiredFromCpp)
        {
            LogErrImpl(initialAssertionProcessingResults.AssertionTitle + ": " + initialAssertionProcessingResults.FullAssertionMessage, "ReportAndRequestActionForFailedAssertion", "", 0);
            return new VoyagerDesktopUtilities.FinalAssertionResults
            {
                AssertionTitle = initialAssertionProcessingResults.AssertionTitle,
                FullAssertionMessage = initialAssertionProcessingResults.FullAssertionMessage,
                ToastMessage = initialAssertionProcessingResults.ToastMessage,
                FinalAction = GetDefaultsAndOverridesForAssertionAction(VoyagerDesktopUtilities.AssertionActionEnumWRT.IGNORE_AND_CONTINUE, false, false, false, fAssertionFiredFromCpp).DefaultAction
            };
        }

        /// <summary>
        /// The suggested action, except that with nobody to answer (no user input, or a warm-up
        /// instance) a debug break becomes continuing.
        /// </summary>
        private VoyagerDesktopUtilities.DefaultsAndOverridesForAssertionAction GetDefaultsAndOverridesForAssertionAction(VoyagerDesktopUtilities.AssertionActionEnumWRT eSuggestedDefaultAction, bool fIsAssertionActionRequestAllowed, bool fUserInputIsPossible, bool fMessageDialogPossible, bool fAssertionFiredFromCpp)
        {
            bool fNobodyToAnswer = WarmupMode || !fUserInputIsPossible;
            return new VoyagerDesktopUtilities.DefaultsAndOverridesForAssertionAction
            {
                DefaultAction = fNobodyToAnswer && eSuggestedDefaultAction == VoyagerDesktopUtilities.AssertionActionEnumWRT.ISSUE_DEBUG_BREAK
                    ? VoyagerDesktopUtilities.AssertionActionEnumWRT.IGNORE_AND_CONTINUE
                    : eSuggestedDefaultAction
            };
        }
    }
}
