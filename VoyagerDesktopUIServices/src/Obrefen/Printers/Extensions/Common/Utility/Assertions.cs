/*
 * Thin managed front end over the LowLevelUtilitiesForCSharp checking routines. Each public method
 * adds the caller's line number, member name and file path, which the compiler fills in through
 * the Caller* attributes, and forwards them with the condition and any message. Assert and Verify
 * test the condition here and call the low-level layer only when it is false, so a passing check
 * costs one branch. Unreachable and NotYetImplemented forward on every call, and
 * NotYetImplementedCondition leaves the test to the callee. Each method comes as a pair, with and
 * without a message, and each calls the matching low-level overload.
 */
using System.Runtime.CompilerServices;
using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    public static class Assertions
    {
        /// <summary>
        /// Callers pass only the condition and message. Passing the trailing parameters explicitly
        /// replaces the compiler-filled location that gets reported.
        /// </summary>
        public static void Assert(bool manangedCodecondition, string sMessage,
                                  [CallerLineNumber] int iSourceLineNumber = 0,
                                  [CallerMemberName] string sMemberName = "",
                                  [CallerFilePath] string sSourceFilePath = "")
        {
            // Only a false condition reaches AssertImpl, so this overload always hands it false.
            if (!manangedCodecondition)
            {
                LowLevelUtilitiesForCSharp.AssertImpl(manangedCodecondition, sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
            }
        }

        /// <summary>
        /// Works like the message overload, but routes to the AssertImpl overload that takes no
        /// message text.
        /// </summary>
        public static void Assert(bool manangedCodecondition,
                                  [CallerLineNumber] int iSourceLineNumber = 0,
                                  [CallerMemberName] string sMemberName = "",
                                  [CallerFilePath] string sSourceFilePath = "")
        {
            if (!manangedCodecondition)
            {
                LowLevelUtilitiesForCSharp.AssertImpl(manangedCodecondition, sMemberName, sSourceFilePath, iSourceLineNumber);
            }
        }

        /// <summary>
        /// Returns a result so the check can guard a branch, as in if (!Verify(x != null, "..."))
        /// return;.
        /// </summary>
        public static bool Verify(bool manangedCodecondition, string sMessage,
                                  [CallerLineNumber] int iSourceLineNumber = 0,
                                  [CallerMemberName] string sMemberName = "",
                                  [CallerFilePath] string sSourceFilePath = "")
        {
            // A true condition returns true at once without touching the low-level layer. A false
            // one returns whatever VerifyImpl decides, so callers must use the result rather than
            // assume false.
            if (manangedCodecondition)
            {
                return true;
            }
            else
            {
                return LowLevelUtilitiesForCSharp.VerifyImpl(manangedCodecondition, sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
            }
        }

        public static bool Verify(bool manangedCodecondition,
                                  [CallerLineNumber] int iSourceLineNumber = 0,
                                  [CallerMemberName] string sMemberName = "",
                                  [CallerFilePath] string sSourceFilePath = "")
        {
            if (manangedCodecondition)
            {
                return true;
            }
            else
            {
                return LowLevelUtilitiesForCSharp.VerifyImpl(manangedCodecondition, sMemberName, sSourceFilePath, iSourceLineNumber);
            }
        }

        /// <summary>
        /// Forwards on every call, so every call reports. Place it only on paths that are not meant
        /// to execute.
        /// </summary>
        public static void Unreachable(string sMessage,
                                       [CallerLineNumber] int iSourceLineNumber = 0,
                                       [CallerMemberName] string sMemberName = "",
                                       [CallerFilePath] string sSourceFilePath = "")
        {
            LowLevelUtilitiesForCSharp.UnreachableImpl(sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        public static void Unreachable([CallerLineNumber] int iSourceLineNumber = 0,
                                       [CallerMemberName] string sMemberName = "",
                                       [CallerFilePath] string sSourceFilePath = "")
        {
            LowLevelUtilitiesForCSharp.UnreachableImpl(sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// Also forwards on every call, passing the message and the caller location.
        /// </summary>
        public static void NotYetImplemented(string sMessage,
                                             [CallerLineNumber] int iSourceLineNumber = 0,
                                             [CallerMemberName] string sMemberName = "",
                                             [CallerFilePath] string sSourceFilePath = "")
        {
            LowLevelUtilitiesForCSharp.NotYetImplementedImpl(sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        public static void NotYetImplemented([CallerLineNumber] int iSourceLineNumber = 0,
                                             [CallerMemberName] string sMemberName = "",
                                             [CallerFilePath] string sSourceFilePath = "")
        {
            LowLevelUtilitiesForCSharp.NotYetImplementedImpl(sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        /// <summary>
        /// Unlike Assert, this method does not test the condition. It passes the condition through
        /// as is, even when true, and NotYetImplementedConditionImpl decides what to do with it.
        /// </summary>
        public static void NotYetImplementedCondition(bool manangedCodecondition, string sMessage,
                                                      [CallerLineNumber] int iSourceLineNumber = 0,
                                                      [CallerMemberName] string sMemberName = "",
                                                      [CallerFilePath] string sSourceFilePath = "")
        {
            LowLevelUtilitiesForCSharp.NotYetImplementedConditionImpl(manangedCodecondition, sMessage, sMemberName, sSourceFilePath, iSourceLineNumber);
        }

        public static void NotYetImplementedCondition(bool manangedCodecondition,
                                                      [CallerLineNumber] int iSourceLineNumber = 0,
                                                      [CallerMemberName] string sMemberName = "",
                                                      [CallerFilePath] string sSourceFilePath = "")
        {
            LowLevelUtilitiesForCSharp.NotYetImplementedConditionImpl(manangedCodecondition, sMemberName, sSourceFilePath, iSourceLineNumber);
        }
    }
}
