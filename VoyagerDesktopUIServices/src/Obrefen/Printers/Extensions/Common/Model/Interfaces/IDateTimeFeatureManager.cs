
/*
 * Date-time feature contract: get and set the current value as UtcTimeClr.
 */
namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    public interface IDateTimeFeatureManager : IFeatureManager, System.IDisposable
    {
        CoreInterop.UtcTimeClr GetCurrentValue();

        void SetCurrentValue(CoreInterop.UtcTimeClr value);
    }
}
