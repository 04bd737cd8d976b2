using System.ComponentModel;

namespace Elvora.FoundationClasses.Undo
{
    /// <summary>A transaction about to be recorded; Cancel refuses it.</summary>
    public class CreateTransactionEventArgs : CancelEventArgs
    {
        public CreateTransactionEventArgs(ITransaction transaction)
        {
            Transaction = transaction;
        }

        public ITransaction Transaction { get; private set; }
    }
}
