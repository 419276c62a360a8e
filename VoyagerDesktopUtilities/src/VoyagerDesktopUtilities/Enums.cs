/*
 * Defines the actions a failed assertion can lead to and the kinds of assertion check that can
 * fail.
 */
namespace VoyagerDesktopUtilities
{

    public enum AssertionActionEnumWRT
    {
        THROW_EXCEPTION,
        IGNORE_AND_CONTINUE,
        ISSUE_DEBUG_BREAK,
        FIRE_BUILT_IN_ASSERTION,

        // The names ObrefenDebug uses for the same actions.
        ThrowException = THROW_EXCEPTION,
        ResumeWithoutDebugger = IGNORE_AND_CONTINUE,
        BreakIfDebuggerIsAttachedElseLaunchDebugger = ISSUE_DEBUG_BREAK,
        /// <summary>
        /// Unlike the three aliases above, this value matches no upper-case member: 4 is one past
        /// FIRE_BUILT_IN_ASSERTION (3), which has no alias.
        /// </summary>
        ResumeWithoutDebugger_SuppressFurtherAsserts = 4
    }

    public enum AssertionTypeEnumWRT
    {
        ASSERT_ASSERTION,
        VERIFY_ASSERTION,
        UNREACHABLE_ASSERTION,
        NOT_YET_IMPLEMENTED_ASSERTION,
        NOT_YET_IMPLEMENTED_CONDITIONAL_ASSERTION
    }

}
