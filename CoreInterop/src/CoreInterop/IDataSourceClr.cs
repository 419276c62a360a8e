/*
 * Hands unsafe callers the raw native DataSource pointer behind an implementation.
 */
namespace CoreInterop
{
    public interface IDataSourceClr
    {
        unsafe DataSource* GetNativeDataSourceObject();
    }
}
