namespace System.Runtime.CompilerServices
{
    // Allows init-only setters when targeting the .NET Framework.
    public class IsExternalInit
    {
    }

    // Allows the compiler to pass the text of an argument expression when targeting the .NET Framework.
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
    public sealed class CallerArgumentExpressionAttribute : Attribute
    {
        /// <summary>
        /// parameterName names the parameter whose argument text the compiler supplies.
        /// </summary>
        public CallerArgumentExpressionAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; }
    }
}
