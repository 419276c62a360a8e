namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    /// <summary>
    /// Display and behaviour states of features.
    /// </summary>
    public enum StateEnum
    {
        UNRESTRICTED,   // Undecided.  Eventually determined by Config rules or WS proxy capabilities.
        DISABLED,       // Disabled.  Shown in UI, but not enabled.  Disabled initially, but could become Enabled.
        HIDDEN,         // Hidden.  Initial determination, based upon rule at registration.
        REQUIRED,       // State for features that must be Specified (and thus shown in UI)
        /// <summary>
        /// Values are in declaration order from zero; add new members at the end if the numbers are
        /// stored.
        /// </summary>
        INVALID,
        ENABLED,
        SYNCED
    };

    /// <summary>
    /// A rule that works out the state for one state id.
    /// </summary>
    public interface IStateRule
    {
        StateEnum Evaluate();

        /// <summary>
        /// State this rule applies.
        /// </summary>
        StateEnum ActionState { get; }

        string StateId { get; }

    }
}
