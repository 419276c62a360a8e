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

        private VoyagerDesktopUtilities.InitialAssertionProcessingResults InitialProcessingForFailedAssertion(string sManagedCodeCondition, VoyagerDesktopUtilities.AssertionTypeEnumWRT eAssertionType, string sMessage, string sMemberName, string sSourceFilePath, int iSourceLineNumber)
        {
            throw new NotImplementedException(); // TODO engine (after 004's assertion result classes land)
        }

        private VoyagerDesktopUtilities.FinalAssertionResults ReportAndRequestActionForFailedAssertion(VoyagerDesktopUtilities.InitialAssertionProcessingResults initialAssertionProcessingResults, bool fAssertionFiredFromCpp)
        {
            throw new NotImplementedException(); // TODO engine
        }

        private VoyagerDesktopUtilities.DefaultsAndOverridesForAssertionAction GetDefaultsAndOverridesForAssertionAction(VoyagerDesktopUtilities.AssertionActionEnumWRT eSuggestedDefaultAction, bool fIsAssertionActionRequestAllowed, bool fUserInputIsPossible, bool fMessageDialogPossible, bool fAssertionFiredFromCpp)
        {
            throw new NotImplementedException(); // TODO engine
        }
    }
}
