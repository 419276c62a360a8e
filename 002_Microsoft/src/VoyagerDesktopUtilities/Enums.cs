namespace VoyagerDesktopUtilities
{

    /// <summary>
    /// Actions a failed assertion can lead to; passed to
    /// GetDefaultsAndOverridesForAssertionAction_ILLF as the suggested default.
    /// </summary>
    public enum AssertionActionEnumWRT
    {
        THROW_EXCEPTION,
        IGNORE_AND_CONTINUE,
        ISSUE_DEBUG_BREAK,
        FIRE_BUILT_IN_ASSERTION
    }

    /// <summary>
    /// Kinds of assertion; each maps to one family of checking methods on ILowLevelFacilities.
    /// </summary>
    public enum AssertionTypeEnumWRT
    {
        ASSERT_ASSERTION,
        VERIFY_ASSERTION,
        UNREACHABLE_ASSERTION,
        NOT_YET_IMPLEMENTED_ASSERTION,
        NOT_YET_IMPLEMENTED_CONDITIONAL_ASSERTION
    }

}
