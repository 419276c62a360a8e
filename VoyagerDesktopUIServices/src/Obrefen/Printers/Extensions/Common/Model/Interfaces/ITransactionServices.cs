
/*
 * Transaction services: record transactions, get open transaction references, and bracket mass
 * updates with BeginMassSet and EndMassSet.
 */
namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    public interface ITransactionServices
    {
        void RecordTransactions();

        CoreInterop.TransactionRefClr GetOpenTransactionRef();

        CoreInterop.TransactionRefClr GetOpenGroupTransactionRef();

        void BeginMassSet();

        void EndMassSet();
    }
}
