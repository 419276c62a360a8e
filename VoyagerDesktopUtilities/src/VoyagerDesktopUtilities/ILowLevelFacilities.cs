/*
 * Declares the low-level services the utilities rely on: several logging entry points, an
 * assertion facility, context strings for debugging and a message box for debugging. A failed
 * assertion passes through two calls in order: InitialProcessingForFailedAssertion_ILLF returns an
 * InitialAssertionProcessingResults, and ReportAndRequestActionForFailedAssertion_ILLF takes that
 * to produce FinalAssertionResults. Most members also take the caller's member name, source file
 * path and line number.
 */
namespace VoyagerDesktopUtilities
{

    public interface ILowLevelFacilities
    {

        /// <summary>
        /// All nine logging methods share this exact signature and differ only by name, so any
        /// meaning of the Err, Flow and numbered levels lies in the implementation.
        /// </summary>
        void LogErr_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void LogFlow1_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void LogFlow2_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void LogFlow3_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void Log1_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void Log2_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void Log3_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void Log4_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void Log5_ILLF(string sToLog, string sMemberName, string sSourceFilePath, int iSourceLineNumber);

        bool IsAssertionFacilityEnabled_ILLF();
        /// <summary>
        /// The condition arrives as text, not as a bool, alongside the assertion type and message.
        /// </summary>
        InitialAssertionProcessingResults InitialProcessingForFailedAssertion_ILLF(string sManagedCodeCondition, AssertionTypeEnumWRT eAssertionType, string sMessage,
                                                                                   string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        FinalAssertionResults ReportAndRequestActionForFailedAssertion_ILLF(InitialAssertionProcessingResults initialAssertionProcessingResults, bool fAssertionFiredFromCpp);
        /// <summary>
        /// The fAssertionFiredFromCpp flag is also passed to
        /// ReportAndRequestActionForFailedAssertion_ILLF, so both stages receive it.
        /// </summary>
        DefaultsAndOverridesForAssertionAction GetDefaultsAndOverridesForAssertionAction_ILLF(AssertionActionEnumWRT eSuggestedDefaultAction, bool fIsAssertionActionRequestAllowed, bool fUserInputIsPossible,
                                                                                              bool fMessageDialogPossible, bool fAssertionFiredFromCpp);

        /// <summary>
        /// Each check has an overload with and without sMessage; only Verify returns a bool, so its
        /// result can be used in an expression.
        /// </summary>
        void Assert_ILLF(bool manangedCodecondition, string sMessage, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void Assert_ILLF(bool manangedCodecondition, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        bool Verify_ILLF(bool manangedCodecondition, string sMessage, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        bool Verify_ILLF(bool manangedCodecondition, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        /// <summary>
        /// Unreachable and NotYetImplemented take no condition, unlike the other three checks.
        /// </summary>
        void Unreachable_ILLF(string sMessage, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void Unreachable_ILLF(string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void NotYetImplemented_ILLF(string sMessage, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void NotYetImplemented_ILLF(string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void NotYetImplementedCondition_ILLF(bool manangedCodecondition, string sMessage, string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        void NotYetImplementedCondition_ILLF(bool manangedCodecondition, string sMemberName, string sSourceFilePath, int iSourceLineNumber);

        /// <summary>
        /// Both context methods build a string from the same caller location trio.
        /// </summary>
        string GetContextInformationWithNoStackForDebugging_ILLF(string sMemberName, string sSourceFilePath, int iSourceLineNumber);
        string GetFullContextDescriptionForDebugging_ILLF(string sMemberName, string sSourceFilePath, int iSourceLineNumber);

        /// <summary>
        /// Unlike most members here, this takes no caller location, only the text and caption.
        /// </summary>
        void MessageBoxForDebuggingOnly_ILLF(string sMessage, string sCaption);

    }
}
