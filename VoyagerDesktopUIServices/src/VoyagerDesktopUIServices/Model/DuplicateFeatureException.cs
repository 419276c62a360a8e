/*
 * Exception for a duplicate feature; it carries only a message through VoyagerExceptionBase.
 */
namespace VoyagerDesktopUIServices.Model
{
    #region DuplicateFeatureException

    public class DuplicateFeatureException : VoyagerExceptionBase
    {
        public DuplicateFeatureException(string errorMessage) : base(errorMessage)
        {
        }
    }

    #endregion
}
