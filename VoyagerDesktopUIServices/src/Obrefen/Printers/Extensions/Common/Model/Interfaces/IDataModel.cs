/*
 * Declares an empty interface; implementing it requires no members.
 */
namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    public interface IDataModel
    {
    }
}
