namespace Obrefen.Printers.Extensions.Common.Utility
{
    /// <summary>
    /// Values of the "ScreenNameId" property of telemetry events: the screen the event comes from.
    /// </summary>
    public static class TelemetryScreenNameId
    {
        public const string ADAPTIVE_LEARNING = "AdaptiveLearning";
        public const string SAVE_THESE_SETTINGS = "SaveTheseSettings";
    }

    /// <summary>
    /// Values of the "UserActionId" property of telemetry events: what the user did.
    /// </summary>
    public static class TelemetryUserActionId
    {
        public const string AL_SAVE_AS_NEW_PRESET = "ALSaveAsNewPreset";
        public const string AL_SAVE_AS_ONE_TOUCH = "ALSaveAsOneTouch";
        public const string MANAGE_SUGGESTIONS = "ManageSuggestions";
        public const string OPT_IN = "OptIn";
        public const string OPT_OUT = "OptOut";
        public const string SKIP_THIS_AND_CONTINUE_PRINTING = "SkipThisAndContinuePrinting";
    }
}
