namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Denotes an embedded type. Compilers generating embedding of a type into an assembly should embed,
    /// instead of reference the type, if the type is attributed with this attribute (or a subclass thereof).
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute
    {
        /// <summary>
        /// Marks a type as embedded for compilers; it has no runtime behavior.
        /// </summary>
        public EmbeddedAttribute()
            : base()
        { }
    }
}
