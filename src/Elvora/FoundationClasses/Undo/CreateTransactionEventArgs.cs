using System;

namespace Elvora.FoundationClasses.Undo
{
    public class CreateTransactionEventArgs : EventArgs
    {
        public CreateTransactionEventArgs(ITransaction transaction)
        {
            Transaction = transaction;
        }

        public ITransaction Transaction { get; private set; }
    }
}
