namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    using System;

    /// <summary>
    /// Class for parsing different state rule.
    /// </summary>
    public class StateRuleParseException : Exception
    {
        /// <summary>
        /// Initializes a new instance of
        /// the StateRuleParseException class.
        /// </summary>
        /// <param name="sReason">
        /// Reason for exception.
        /// </param>
        public StateRuleParseException(string sReason)
            : base(sReason)
        {
        }
    }
}
