namespace VoyagerDesktopUtilities
{

    /// <summary>
    /// What the first step of a failed assertion found out, handed unchanged to
    /// ReportAndRequestActionForFailedAssertion_ILLF.
    /// </summary>
    public class InitialAssertionProcessingResults
    {
        public AssertionTypeEnumWRT AssertionType { get; set; }
        public string AssertionTitle { get; set; } = "";
        public string FullAssertionMessage { get; set; } = "";
        public string ToastMessage { get; set; } = "";
    }

    /// <summary>
    /// The report of a failed assertion and the action to take for it.
    /// </summary>
    public class FinalAssertionResults
    {
        public string AssertionTitle { get; set; } = "";
        public string FullAssertionMessage { get; set; } = "";
        public string ToastMessage { get; set; } = "";
        public AssertionActionEnumWRT FinalAction { get; set; }
    }

    /// <summary>
    /// The action a failed assertion takes unless it is overridden.
    /// </summary>
    public class DefaultsAndOverridesForAssertionAction
    {
        public AssertionActionEnumWRT DefaultAction { get; set; }
    }

}
