/*
 * Supplies the object that VoyagerRuntimeConfigurationClr registers with
 * VoyagerDesktopUtilities.LowLevelFacilitiesAccess as its ILowLevelFacilities implementation. Each
 * _ILLF virtual method forwards its arguments unchanged to a static method of the class. The
 * logging, assert, unreachable and not-yet-implemented statics have empty bodies, the verify
 * statics return their condition, and IsAssertionFacilityEnabled returns false. The three
 * failed-assertion _ILLF methods call the instance methods of the same name and then
 * GC.KeepAlive(this). setWarmupModeForGlobalFacilities sets a static WarmupMode flag that all
 * instances share.
 */
using System;
using System.Runtime;

namespace CoreInterop
{
    /// <summary>
    /// </summary>
    public partial class LowLevelUtilitiesForCSharp : VoyagerDesktopUtilities.ILowLevelFacilities
    {
        /// <summary>
        /// </summary>
        public static void LogErrImpl(string sToLog,
                                      string sMemberName,
                                      string sSourceFilePath,
                                      int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static void LogFlow1Impl(string sToLog,
                                        string sMemberName,
                                        string sSourceFilePath,
                                        int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static void LogFlow2Impl(string sToLog,
                                        string sMemberName,
                                        string sSourceFilePath,
                                        int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static void LogFlow3Impl(string sToLog,
                                        string sMemberName,
                                        string sSourceFilePath,
                                        int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static void Log1Impl(string sToLog,
                                    string sMemberName,
                                    string sSourceFilePath,
                                    int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static void Log2Impl(string sToLog,
                                    string sMemberName,
                                    string sSourceFilePath,
                                    int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static void Log3Impl(string sToLog,
                                    string sMemberName,
                                    string sSourceFilePath,
                                    int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static void Log4Impl(string sToLog,
                                    string sMemberName,
                                    string sSourceFilePath,
                                    int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static void Log5Impl(string sToLog,
                                    string sMemberName,
                                    string sSourceFilePath,
                                    int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public virtual void LogErr_ILLF(string sToLog,
                                        string sMemberName,
                                        string sSourceFilePath,
                                        int iSourceLineNumber)
        {
            // Forwards all four arguments unchanged to the static LogErrImpl, whose body is empty,
            // so an error logged through this instance produces no output. Because the method is
            // virtual, a subclass can override it to route the message elsewhere while callers
            // keep using the interface.
            LowLevelUtilitiesForCSharp.LogErrImpl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void LogFlow1_ILLF(string sToLog,
                                          string sMemberName,
                                          string sSourceFilePath,
                                          int iSourceLineNumber)
        {
            // Same forwarding as LogErr_ILLF, here to the first flow-level static. The caller's
            // member name, file path and line number pass through untouched, so whatever receives
            // them sees the original call site rather than this wrapper.
            LowLevelUtilitiesForCSharp.LogFlow1Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void LogFlow2_ILLF(string sToLog,
                                          string sMemberName,
                                          string sSourceFilePath,
                                          int iSourceLineNumber)
        {
            // Forwards to the second flow-level static, which also has an empty body.
            LowLevelUtilitiesForCSharp.LogFlow2Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void LogFlow3_ILLF(string sToLog,
                                          string sMemberName,
                                          string sSourceFilePath,
                                          int iSourceLineNumber)
        {
            // Forwards to the third flow-level static, which also has an empty body.
            LowLevelUtilitiesForCSharp.LogFlow3Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void Log1_ILLF(string sToLog,
                                      string sMemberName,
                                      string sSourceFilePath,
                                      int iSourceLineNumber)
        {
            // Log1_ILLF through Log5_ILLF each map one-to-one onto Log1Impl through Log5Impl, and
            // the digit in the name is all that picks the target; for example, Log3_ILLF reaches
            // Log3Impl.
            LowLevelUtilitiesForCSharp.Log1Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void Log2_ILLF(string sToLog,
                                      string sMemberName,
                                      string sSourceFilePath,
                                      int iSourceLineNumber)
        {
            // Forwards to Log2Impl with the arguments in the same order.
            LowLevelUtilitiesForCSharp.Log2Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void Log3_ILLF(string sToLog,
                                      string sMemberName,
                                      string sSourceFilePath,
                                      int iSourceLineNumber)
        {
            // Forwards to Log3Impl with the arguments in the same order.
            LowLevelUtilitiesForCSharp.Log3Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void Log4_ILLF(string sToLog,
                                      string sMemberName,
                                      string sSourceFilePath,
                                      int iSourceLineNumber)
        {
            // Forwards to Log4Impl with the arguments in the same order.
            LowLevelUtilitiesForCSharp.Log4Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void Log5_ILLF(string sToLog,
                                      string sMemberName,
                                      string sSourceFilePath,
                                      int iSourceLineNumber)
        {
            // Forwards to Log5Impl with the arguments in the same order.
            LowLevelUtilitiesForCSharp.Log5Impl(sToLog, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public static bool IsAssertionFacilityEnabled()
        {
            // Returns a constant false. IsAssertionFacilityEnabled_ILLF passes this value straight
            // on, so every caller that asks through the interface is told the facility is off.
            return false;
        }

        /// <summary>
        /// </summary>
        public virtual void NotifyUiShowingContentDialog()
        {
        }

        /// <summary>
        /// </summary>
        public virtual void NotifyUiClosedContentDialog()
        {
        }

        /// <summary>
        /// </summary>
        public static void AssertImpl(bool manangedCodecondition,
                                      string sMemberName,
                                      string sSourceFilePath,
                                      int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static void AssertImpl(bool manangedCodecondition,
                                      string sMessage,
                                      string sMemberName,
                                      string sSourceFilePath,
                                      int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static bool VerifyImpl(bool manangedCodecondition,
                                      string sMemberName,
                                      string sSourceFilePath,
                                      int iSourceLineNumber)
        {
            // Comparing with false yields the condition itself: true gives true and false gives
            // false, and there is no third bool value to handle.
            bool fCondition = (manangedCodecondition != false);
            // The result depends only on the condition; the member name, path and line arguments
            // are not read.
            return fCondition;
        }

        /// <summary>
        /// </summary>
        public static bool VerifyImpl(bool manangedCodecondition,
                                      string sMessage,
                                      string sMemberName,
                                      string sSourceFilePath,
                                      int iSourceLineNumber)
        {
            // Same as the overload without a message; sMessage is accepted but not read.
            bool fCondition = (manangedCodecondition != false);
            // Returns the condition unchanged, as the four-argument overload does.
            return fCondition;
        }

        /// <summary>
        /// </summary>
        public static void UnreachableImpl(string sMemberName,
                                           string sSourceFilePath,
                                           int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public

 static void UnreachableImpl(string sMessage,
                                           string sMemberName,
                                           string sSourceFilePath,
                                           int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static void NotYetImplementedImpl(string sMemberName,
                                                 string sSourceFilePath,
                                                 int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static void NotYetImplementedImpl(string sMessage,
                                                 string sMemberName,
                                                 string sSourceFilePath,
                                                 int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static void NotYetImplementedConditionImpl(bool manangedCodecondition,
                                                          string sMemberName,
                                                          string sSourceFilePath,
                                                          int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public static void NotYetImplementedConditionImpl(bool manangedCodecondition,
                                                          string sMessage,
                                                          string sMemberName,
                                                          string sSourceFilePath,
                                                          int iSourceLineNumber)
        {
        }

        /// <summary>
        /// </summary>
        public virtual bool IsAssertionFacilityEnabled_ILLF()
        {
            // Passes on the static result, which is always false here.
            return LowLevelUtilitiesForCSharp.IsAssertionFacilityEnabled();
        }

        /// <summary>
        /// </summary>
        public virtual VoyagerDesktopUtilities.InitialAssertionProcessingResults InitialProcessingForFailedAssertion_ILLF(String sManagedCodeCondition,
                                                                                                                          VoyagerDesktopUtilities.AssertionTypeEnumWRT eAssertionType,
                                                                                                                          string sMessage,
                                                                                                                          string sMemberName,
                                                                                                                          string sSourceFilePath,
                                                                                                                          int iSourceLineNumber)
        {
            // Calls the instance method InitialProcessingForFailedAssertion with the arguments in
            // the same order. The InitialAssertionProcessingResults it returns is the type that
            // ReportAndRequestActionForFailedAssertion_ILLF takes, which is how these two calls
            // fit together.
            VoyagerDesktopUtilities.InitialAssertionProcessingResults resultsToReturn = InitialProcessingForFailedAssertion(sManagedCodeCondition, eAssertionType, sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
            // GC.KeepAlive(this) keeps this object reachable until after the call above has
            // returned, so the garbage collector cannot treat it as dead while that call is still
            // running.
            GC.KeepAlive(this);
            // The results are returned as they came back, with nothing added here.
            return resultsToReturn;
        }

        /// <summary>
        /// </summary>
        public virtual VoyagerDesktopUtilities.FinalAssertionResults ReportAndRequestActionForFailedAssertion_ILLF(VoyagerDesktopUtilities.InitialAssertionProcessingResults initialAssertionProcessingResults,
                                                                                                                    bool fAssertionFiredFromCpp)
        {
            // Takes the results of the initial processing step plus a flag saying whether the
            // assertion came from C++ code, and passes both unchanged to the instance method of
            // the same name.
            VoyagerDesktopUtilities.FinalAssertionResults resultsToReturn = ReportAndRequestActionForFailedAssertion(initialAssertionProcessingResults, fAssertionFiredFromCpp);
            // Keeps this object reachable until the reporting call has returned, as in
            // InitialProcessingForFailedAssertion_ILLF.
            GC.KeepAlive(this);
            return resultsToReturn;
        }

        /// <summary>
        /// </summary>
        public virtual VoyagerDesktopUtilities.DefaultsAndOverridesForAssertionAction GetDefaultsAndOverridesForAssertionAction_ILLF(VoyagerDesktopUtilities.AssertionActionEnumWRT eSuggestedDefaultAction,
                                                                                                                                   bool fIsAssertionActionRequestAllowed,
                                                                                                                                   bool fUserInputIsPossible,
                                                                                                                                   bool fMessageDialogPossible,
                                                                                                                                   bool fAssertionFiredFromCpp)
        {
            // Forwards the suggested default action and the four capability flags, in order, to
            // the instance method GetDefaultsAndOverridesForAssertionAction.
            VoyagerDesktopUtilities.DefaultsAndOverridesForAssertionAction resultsToReturn = GetDefaultsAndOverridesForAssertionAction(eSuggestedDefaultAction, fIsAssertionActionRequestAllowed, fUserInputIsPossible, fMessageDialogPossible, fAssertionFiredFromCpp);
            // Keeps this object reachable until the forwarded call has returned.
            GC.KeepAlive(this);
            return resultsToReturn;
        }

        /// <summary>
        /// </summary>
        public virtual void Assert_ILLF(bool manangedCodecondition,
                                        string sMemberName,
                                        string sSourceFilePath,
                                        int iSourceLineNumber)
        {
            // Forwards to the static AssertImpl, whose body is empty, so a false condition passed
            // through here has no effect.
            LowLevelUtilitiesForCSharp.AssertImpl(manangedCodecondition, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void Assert_ILLF(bool manangedCodecondition,
                                        string sMessage,
                                        string sMemberName,
                                        string sSourceFilePath,
                                        int iSourceLineNumber)
        {
            // Forwards to the AssertImpl overload that also takes a message; that overload is
            // empty as well.
            LowLevelUtilitiesForCSharp.AssertImpl(manangedCodecondition, sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual bool Verify_ILLF(bool manangedCodecondition,
                                        string sMemberName,
                                        string sSourceFilePath,
                                        int iSourceLineNumber)
        {
            // The bool returned by VerifyImpl is discarded. The method returns its own argument
            // instead, which has the same value because VerifyImpl returns its condition
            // unchanged.
            LowLevelUtilitiesForCSharp.VerifyImpl(manangedCodecondition, sMemberName, sSourceFilePath, iSourceLineNumber);
            // The caller gets its condition back, so it can test and verify in one expression.
            return manangedCodecondition;
        }

        /// <summary>
        /// </summary>
        public virtual bool Verify_ILLF(bool manangedCodecondition,
                                        string sMessage,
                                        string sMemberName,
                                        string sSourceFilePath,
                                        int iSourceLineNumber)
        {
            // Same as the overload above, with sMessage passed through to VerifyImpl.
            LowLevelUtilitiesForCSharp.VerifyImpl(manangedCodecondition, sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
            // Returns the argument, not the discarded VerifyImpl result; the two values are equal.
            return manangedCodecondition;
        }

        /// <summary>
        /// </summary>
        public virtual void Unreachable_ILLF(string sMemberName,
                                             string sSourceFilePath,
                                             int iSourceLineNumber)
        {
            // Forwards to the static UnreachableImpl, whose body is empty, so execution simply
            // continues after this call.
            LowLevelUtilitiesForCSharp.UnreachableImpl(sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void Unreachable_ILLF(string sMessage,
                                             string sMemberName,
                                             string sSourceFilePath,
                                             int iSourceLineNumber)
        {
            // Message overload of the forwarding above; the static target is also empty.
            LowLevelUtilitiesForCSharp.UnreachableImpl(sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void NotYetImplemented_ILLF(string sMemberName,
                                                   string sSourceFilePath,
                                                   int iSourceLineNumber)
        {
            // Forwards to NotYetImplementedImpl, whose body is empty, so the call returns
            // normally.
            LowLevelUtilitiesForCSharp.NotYetImplementedImpl(sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void NotYetImplemented_ILLF(string sMessage,
                                                   string sMemberName,
                                                   string sSourceFilePath,
                                                   int iSourceLineNumber)
        {
            // Message overload of the forwarding above; the static target is also empty.
            LowLevelUtilitiesForCSharp.NotYetImplementedImpl(sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void NotYetImplementedCondition_ILLF(bool manangedCodecondition,
                                                            string sMemberName,
                                                            string sSourceFilePath,
                                                            int iSourceLineNumber)
        {
            // Forwards the condition to NotYetImplementedConditionImpl. That static does not read
            // the condition, so true and false behave alike here.
            LowLevelUtilitiesForCSharp.NotYetImplementedConditionImpl(manangedCodecondition, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// </summary>
        public virtual void NotYetImplementedCondition_ILLF(bool manangedCodecondition,
                                                            string sMessage,
                                                            string sMemberName,
                                                            string sSourceFilePath,
                                                            int iSourceLineNumber)
        {
            // Message overload of the conditional forwarding; it behaves the same for either
            // condition value.
            LowLevelUtilitiesForCSharp.NotYetImplementedConditionImpl(manangedCodecondition, sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
        }
    }

    /// <summary>
    /// </summary>
    public class VoyagerRuntimeConfigurationClr
    {
        /// <summary>
        /// </summary>
        public static void InjectLowLevelFacilitiesIntoDependentComponents()
        {
            // Hands a newly created LowLevelUtilitiesForCSharp to LowLevelFacilitiesAccess, so
            // that code which depends only on the ILowLevelFacilities interface reaches the
            // forwarding methods above.
            VoyagerDesktopUtilities.LowLevelFacilitiesAccess.InitializeLowLevelFacilitiesAccess(new LowLevelUtilitiesForCSharp());
            VoyagerDesktopUtilities.LowLevelFacilitiesAccess.InitializeLowLevelFacilitiesAccess(new LowLevelUtilitiesForCSharp());
        }

        /// <summary>
        /// A warm-up instance runs with no user in front of it: the global facilities (the
        /// assertion handling) stop offering dialogs or asking for input.
        /// </summary>
        public static void setWarmupModeForGlobalFacilities()
        {
            // WarmupMode is static, so setting it affects every LowLevelUtilitiesForCSharp
            // instance, including ones already registered. No code here ever sets it back to
            // false.
            LowLevelUtilitiesForCSharp.WarmupMode = true;
        }
    }
}
