using System;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Allows capturing of the expressions passed to a method.
    /// </summary>
    /// <remarks>
    /// This is a no-op polyfill of a BCL included attribute class available for .NET 5.0 and higher.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
    internal sealed class CallerArgumentExpressionAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CallerArgumentExpressionAttribute"/> class.
        /// </summary>
        /// <param name="parameterName">Parameter name.</param>
        public CallerArgumentExpressionAttribute(string parameterName)
        {
            // Holds the name given to the attribute; the attribute itself adds no behaviour of its
            // own here, as the remarks note.
            ParameterName = parameterName;
        }

        /// <summary>
        /// Gets parameter name.
        /// </summary>
        public string ParameterName { get; }
    }
}
