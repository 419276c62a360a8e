/*
 * Module-level attribute holding one integer Version, set by its constructor, with at most one
 * allowed per module.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : Attribute
    {
        public readonly int Version;

        public RefSafetyRulesAttribute(int version)
        {
            this.Version = version;
        }
    }
}
