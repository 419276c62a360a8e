/*
 * Holds a native boolean feature reference pointer. Disposal passes straight through to
 * FeatureRefClr, with the base call placed in a finally block.
 */
namespace CoreInterop
{
    public partial class BooleanFeatureRefClr : FeatureRefClr
    {
        private unsafe BooleanFeatureRef* m_roBooleanFeatureRef;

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
