/*
 * Holds a native integer feature reference pointer. Disposal passes straight through to
 * FeatureRefClr, with the base call placed in a finally block.
 */
namespace CoreInterop
{
    public partial class IntegerFeatureRefClr : FeatureRefClr
    {
        private unsafe IntegerFeatureRef* m_roIntegerFeatureRef;

        protected override void Dispose(bool disposeManagedCode)
        {
            try
            {
            }
            finally
            {
                base.Dispose(disposeManagedCode);
            }
        }
    }
}
