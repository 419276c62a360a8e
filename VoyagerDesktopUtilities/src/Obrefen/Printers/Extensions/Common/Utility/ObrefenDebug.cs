using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading.Tasks;
using VoyagerDesktopUtilities;

// This module contains definitions of routines used to record debugging or diagnostic messages.


namespace Obrefen.Printers.Extensions.Common.Utility
{
    /// <summary>
    /// Assertion and diagnostic helpers. The public assert-style entry points return without side
    /// effects, and Verify returns its condition; AssertInNoninteractiveProcess reports a failure to
    /// the low-level facilities.
    /// </summary>
    public static class ObrefenDebug
    {
        //== Support for the MS Contracts facility

        // Calling Contract.Assert(...) or Contract.Assume(...), the method OnContractFailed will be called
        // if the specified condition is false.
        public static void OnContractFailed(object sender, System.Diagnostics.Contracts.ContractFailedEventArgs eventArgs)
        {
            // Marking the failure handled stops the contracts runtime from taking its own failure
            // action after this report.
            Unreachable(eventArgs.Message);
            eventArgs.SetHandled();
        }


        //== Debug Message Recording

        // Equivalent of OutputDebugString(), which evaporates if we build RELEASE instead of DEBUG.
        public static void DEBUG_MSG(string sMessage = "")
        {
        }

        // Equivalent of ASSERT(), which evaporates if we build RELEASE instead of DEBUG.
        public static void DEBUG_ASSERT(bool bCondition, string sMessage = "")
        {
        }

        // Equivalent of DEBUG_MSG, except only effective for a particular user.
        // Allows messages to be built into the code without interfering with other developers.
        public static void DEBUG_MSG_FOR(string sUserNameCommaSeparatedList, string sMessage = "")
        {
        }

        // Equivalent of DEBUG_ASSERT, except only effective for a particular user.
        // Allows ASSERTs to be built into the code without interfering with other developers.
        public static void DEBUG_ASSERT_FOR(bool bCondition, string sUserNameCommaSeparatedList, string sMessage = "")
        {
        }

        // Equivalent of ASSERT(), which evaporates if we build "ship quality" instead of DEBUG.
        public static void Assert(bool bCondition, string sMessage = "",
                [System.Runtime.CompilerServices.CallerArgumentExpression("bCondition")] string sCondition = null,
                [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
        }

        // Same functionality as Assert, but awaitable.
        public static async Task AssertAsync(
                bool bCondition, string sMessage = "",
                [System.Runtime.CompilerServices.CallerArgumentExpression("bCondition")] string sCondition = null,
                [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            // Awaiting an already completed task keeps the method async without ever yielding.
            await System.Threading.Tasks.Task.CompletedTask;
        }


        // Assertion for processes without a user (services, console helpers): a failed condition
        // is reported to the low-level facilities, which choose the action taken.
        public static void AssertInNoninteractiveProcess(bool bCondition, string sMessage = "",
                [System.Runtime.CompilerServices.CallerArgumentExpression("bCondition")] string sCondition = null,
                [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            if (!bCondition)
            {
                ExecuteFinalActionForFailedAssertion(DetermineActionForFailedAssertion(sCondition, sMessage,
                        VoyagerDesktopUtilities.AssertionTypeEnumWRT.ASSERT_ASSERTION, iSourceLineNumber, sMemberName, sSourceFilePath));
            }
        }

        // Lets a developer attach a debugger at start-up; evaporates like DEBUG_MSG().
        public static void PromptToAttachDebugger()
        {
        }

        // Same as PromptToAttachDebugger, for processes without a user; evaporates like DEBUG_MSG().
        public static void PromptToAttachDebuggerForNonInteractiveProcesses()
        {
        }

        // Marks a code path that is not expected to be reached; evaporates like Assert().
        public static void Unreachable(string sMessage = "",
                [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
        }

        // Same functionality as Unreachable, but awaitable.
        public static async Task UnreachableAsync(
            string sMessage = "",
            [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            await System.Threading.Tasks.Task.CompletedTask;
        }

        // Verify - like assert but just returns the input value, suitable for use within a condition

        public static bool Verify(bool bCondition, string sMessage = "",
                [System.Runtime.CompilerServices.CallerArgumentExpression("bCondition")] string sCondition = null,
                [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            // The condition is returned unchanged, so the call can sit directly inside an if.
            return bCondition;
        }

        public static async Task<bool> VerifyAsync(bool bCondition, string sMessage = "",
                [System.Runtime.CompilerServices.CallerArgumentExpression("bCondition")] string sCondition = null,
                [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            await System.Threading.Tasks.Task.CompletedTask;
            return bCondition;
        }

        // Marks a code path that has not been implemented yet; evaporates like Assert().
        public static void NotYetImplemented(string sMessage = "",
                [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
        }

        // Same functionality as NotYetImplemented, but awaitable.
        public static async Task NotYetImplementedAsync(
            string sMessage = "",
            [System.Runtime.CompilerServices.CallerLineNumber] Int32 iSourceLineNumber = 0, [System.Runtime.CompilerServices.CallerMemberName] string sMemberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sSourceFilePath = "")
        {
            await System.Threading.Tasks.Task.CompletedTask;
        }


        // Perform initial processing for a failed assertion.
        static VoyagerDesktopUtilities.FinalAssertionResults DetermineActionForFailedAssertion(string sCondition, string sMessage,
                VoyagerDesktopUtilities.AssertionTypeEnumWRT eAssertionType, Int32 iSourceLineNumber, string sMemberName, string sSourceFilePath)
        {
            // This result is null when the facilities are absent or disabled, or when their
            // processing threw.
            VoyagerDesktopUtilities.InitialAssertionProcessingResults initialAssertionProcessingResults = InitialProcessingForFailedAssertionHelper(sCondition, eAssertionType, sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
            if (null != initialAssertionProcessingResults)
            {
                return ReportAndRequestActionForFailedAssertionHelper(initialAssertionProcessingResults);
            }
            else
            {
                // Perform a default action, in case we're called before LowLevelFacilitiesAccess._lowLevelFacilities is finished being initialized.
                VoyagerDesktopUtilities.FinalAssertionResults finalAssertionResults = new FinalAssertionResults();
                finalAssertionResults.AssertionTitle = "";
                finalAssertionResults.FullAssertionMessage = sMessage;
                finalAssertionResults.ToastMessage = sMessage;
                finalAssertionResults.FinalAction = AssertionActionEnumWRT.ResumeWithoutDebugger;
                return finalAssertionResults;
            }
        }

        // Same functionality as DetermineActionForFailedAssertion, but awaitable.
        static async Task<VoyagerDesktopUtilities.FinalAssertionResults> DetermineActionForFailedAssertionAsync(string sCondition, string sMessage,
                VoyagerDesktopUtilities.AssertionTypeEnumWRT eAssertionType, Int32 iSourceLineNumber, string sMemberName, string sSourceFilePath)
        {
            VoyagerDesktopUtilities.InitialAssertionProcessingResults initialAssertionProcessingResults = InitialProcessingForFailedAssertionHelper(sCondition, eAssertionType, sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
            if (null != initialAssertionProcessingResults)
            {
                return await ReportAndRequestActionForFailedAssertionHelperAsync(initialAssertionProcessingResults);
            }
            else
            {
                VoyagerDesktopUtilities.FinalAssertionResults finalAssertionResults = new FinalAssertionResults();
                finalAssertionResults.AssertionTitle = "";
                finalAssertionResults.FullAssertionMessage = sMessage;
                finalAssertionResults.ToastMessage = sMessage;
                finalAssertionResults.FinalAction = AssertionActionEnumWRT.ResumeWithoutDebugger;
                return finalAssertionResults;
            }
        }

        // Perform initial processing for a failed assertion.
        static VoyagerDesktopUtilities.InitialAssertionProcessingResults InitialProcessingForFailedAssertionHelper(string sCondition,
                VoyagerDesktopUtilities.AssertionTypeEnumWRT eAssertionType,
                string sMessage, string sMemberName, string sSourceFilePath, Int32 iSourceLineNumber)
        {
            // The result stays null when _lowLevelFacilities is null, which sends callers down
            // their default path.
            VoyagerDesktopUtilities.InitialAssertionProcessingResults initialAssertionProcessingResults = null;
            try
            {
                if (LowLevelFacilitiesAccess._lowLevelFacilities != null)
                {
                    if (LowLevelFacilitiesAccess._lowLevelFacilities.IsAssertionFacilityEnabled_ILLF())
                    {
                        initialAssertionProcessingResults = LowLevelFacilitiesAccess._lowLevelFacilities.InitialProcessingForFailedAssertion_ILLF(
                                    sCondition, eAssertionType,
                                    sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
                    }
                    else
                    {
                        // The assertion facility is disabled, so there is nothing to process.
                        return null;
                    }
                }
            }
            catch (System.Exception ex1)
            {
                // Don't assert from here; just describe the exception.
                ProcessUnhandledOrTopLevelException("InitialProcessingForFailedAssertion()", ex1, false);
            }

            return initialAssertionProcessingResults;
        }

        // Perform the top half of the assert by submitting a report to the low level facilities.
        static VoyagerDesktopUtilities.FinalAssertionResults ReportAndRequestActionForFailedAssertionHelper(
                                        VoyagerDesktopUtilities.InitialAssertionProcessingResults initialAssertionProcessingResults)
        {
            if (null != initialAssertionProcessingResults)
            {
                // Non-null results come only from the facilities, so _lowLevelFacilities is set
                // whenever this line runs.
                return LowLevelFacilitiesAccess._lowLevelFacilities.ReportAndRequestActionForFailedAssertion_ILLF(
                                    initialAssertionProcessingResults, false);
            }
            else
            {
                return new VoyagerDesktopUtilities.FinalAssertionResults();
            }
        }

        // Perform the top half of the assert by submitting a report to the low level facilities.
        static async Task<VoyagerDesktopUtilities.FinalAssertionResults> ReportAndRequestActionForFailedAssertionHelperAsync(
            VoyagerDesktopUtilities.InitialAssertionProcessingResults initialAssertionProcessingResults)
        {
            if (null != initialAssertionProcessingResults)
            {
                await System.Threading.Tasks.Task.CompletedTask;
                return ReportAndRequestActionForFailedAssertionHelper(initialAssertionProcessingResults);
            }
            else
            {
                return new VoyagerDesktopUtilities.FinalAssertionResults();
            }
        }

        // Perform the bottom half of the assert by taking an assertion action.
        static void ExecuteFinalActionForFailedAssertion(VoyagerDesktopUtilities.FinalAssertionResults finalAssertionResults)
        {
            // C# matches case labels regardless of their order, so default handles only values not
            // listed below.
            switch (finalAssertionResults.FinalAction)
            {
                case VoyagerDesktopUtilities.AssertionActionEnumWRT.ThrowException: // Throw an exception
                    {
                        // The title and full message are joined by a newline to form the exception
                        // text.
                        throw new System.ApplicationException(finalAssertionResults.AssertionTitle + "\n" + finalAssertionResults.FullAssertionMessage);
                    }
                default:
                    {
                        // For now, resume.
                        break;
                    }
                case VoyagerDesktopUtilities.AssertionActionEnumWRT.BreakIfDebuggerIsAttachedElseLaunchDebugger: // Takes action based on whether debugger is attached
                    {
                        // This launches a debugger when none is attached and breaks into it when
                        // one is.
                        if (false == System.Diagnostics.Debugger.IsAttached)
                        {
                            // Launch the Debugger
                            System.Diagnostics.Debugger.Launch();
                        }
                        else
                        {
                            // Debugger attached. Just break.
                            System.Diagnostics.Debugger.Break();
                        }
                        break;
                    }
                case VoyagerDesktopUtilities.AssertionActionEnumWRT.ResumeWithoutDebugger: // Performs a "de facto" Resume as this method returns
                    {
                        // For now, resume.
                        break;
                    }
                case VoyagerDesktopUtilities.AssertionActionEnumWRT.ResumeWithoutDebugger_SuppressFurtherAsserts: // Disable further assertion actions for the time being
                    {
                        // For now, resume.
                        break;
                    }
            } // End switch on final assert action
        }


        // When we write out a message to the GUI, we DON'T necessarily want to write out a message to the
        // log file, because then the log can become badly bloated.  We rely on displayed assert messages to get logged.

        static void Message_Impl(bool bCondition, string sOptionalMessagePrefix, string sMessage = "", bool logAsError = false)
        {
            // Null arguments are normalized so the concatenation below always works.
            sOptionalMessagePrefix = sOptionalMessagePrefix ?? "";
            sMessage = sMessage ?? "";
            if (bCondition == false)
            {
                _ = sOptionalMessagePrefix + sMessage;
            }
        }

        static void ToastAssert(bool bCondition, string sToastMessage, string sTitle = "", string sFullMessage = "")

        {
        }


        //== ExceptionHandling

        // Takes a .NET exception and produces (at least) a string containing a detailed description.
        // This is intended to be used within "catch" statements, in routines that can highlight or handle exceptions at the top level.

        // Optionally, this routine can also call and assert, but allowing assert at a "low level" may introduce additional unexpected
        // exception situations that need handling at a "high level."

        public static string ProcessUnhandledOrTopLevelException(string sSource, System.Exception e, bool fAllowAssert = true)
        {
            // For example, source "Foo" and message "boom" give "Exception thrown: Foo. Message:
            // boom".
            string sException = "Exception thrown: " + sSource + ". Message:";
            string sDetails = "";

            if (null != e)
            {
                sException = sException + " " + e.Message;

                if (null != e.StackTrace)
                {
                    sDetails = sDetails + " Stack Trace: " + e.StackTrace.ToString();
                }

                // Only one level of inner exception is described.
                if (null != e.InnerException)
                {
                    sDetails = sDetails + "\n\nInner Exception:\n\n" + e.InnerException.Message;

                    if (null != e.InnerException.StackTrace)
                    {
                        sDetails = sDetails + "\n\nInner Exception Stack Trace:\n\n" + e.InnerException.StackTrace.ToString();
                    }
                }
            }

            // If the caller of this API is in the logging facility, calling assert would be bad.
            // If the caller of this API is in a constructor / destructor, calling assert could this
            // constructor or destructor to throw an exception, which would also be bad.
            if (fAllowAssert)
            {
                // The assertion path passes false here so that reporting a failure cannot start
                // another assertion.
                Unreachable(sException + sDetails);
            }

            // Only the header and message are returned; stack details go only to Unreachable.
            return sException;
        }



        //== NativeOS error handling

        // Not entirely in the right place, but useful.  We would need a preprocessor switch to avoid execution for embedded
        // operating systems, but our obrefen platform is presumed to be Win7.

        // GetWindowsErrorMessageFromErrorCode is not C#... http://stackoverflow.com/questions/571150/c-sharp-equivalent-to-formatmessage-win32-api-calls

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U4)]
        public static extern UInt32 FormatMessage(
           [In] UInt32 dwFlags,
           [In] IntPtr lpSource,
           [In] UInt32 dwMessageId,
           [In] UInt32 dwLanguageId,
           ref string lpBuffer,
           [In] UInt32 nSize,
           [In] IntPtr pArguments);

        const UInt32 FORMAT_MESSAGE_IGNORE_INSERTS = 512;// = &H200
        const UInt32 FORMAT_MESSAGE_FROM_SYSTEM = 4096;// = &H1000
        const UInt32 FORMAT_MESSAGE_ALLOCATE_BUFFER = 256;// = &H100

        /// <summary>
        /// 1033 is the Windows language ID for English (United States).
        /// </summary>
        const UInt32 WINAPI_DEFAULT_LANGUAGE_ID = 1033;


        public static string GetWindowsErrorMessageFromErrorCode(int errorCode)
        {
            // The combined flags are 0x1000 | 0x200 | 0x100 = 0x1300, so FormatMessage uses system
            // messages, leaves insert markers unexpanded and allocates the output buffer itself.
            const UInt32 FORMAT_MESSAGE_FROM_OS_100_AND_ABOVE = FORMAT_MESSAGE_FROM_SYSTEM | FORMAT_MESSAGE_IGNORE_INSERTS | FORMAT_MESSAGE_ALLOCATE_BUFFER;
            const UInt32 FORMAT_MESSAGE_DEFAULT = FORMAT_MESSAGE_FROM_OS_100_AND_ABOVE;

            string lpBuffer = null;    // Is "out" of the function, not an input that we should be newing.
            uint nSize = 1 * 512;

            // FormatMessage returns zero on failure, and then the code itself is reported instead,
            // for example "Error code 5".
            if (FormatMessage(FORMAT_MESSAGE_DEFAULT, IntPtr.Zero, (UInt32)errorCode, WINAPI_DEFAULT_LANGUAGE_ID, ref lpBuffer, nSize, IntPtr.Zero) != 0)
                return lpBuffer.Trim();
            else
                return "Error code " + errorCode.ToString();
        }


        private static string GetUserName()
        {
            string sUserName = "";

            // Use the WindowsAPIAccess to get the user name
            string[] sUserLogin = WindowsIdentity.GetCurrent().Name.Split(new char[] { '\\' });

            // The condition text is passed explicitly as the third argument instead of being
            // filled in by the compiler.
            ObrefenDebug.Assert((null != sUserLogin) && (sUserLogin.Length == 2),
                "Failed to get the user's login name and domain name via WindowsIdentity.GetCurrent()",
                "(null != sUserLogin) && (sUserLogin.Length == 2)");

            if ((null != sUserLogin) && (sUserLogin.Length == 2))
            {
                sUserName = sUserLogin[1];
            }

            return sUserName;
        }
    }
}
