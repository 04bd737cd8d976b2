using System;

namespace Elvora.FoundationClasses.Undo
{
    /// <summary>
    /// The undo history: FirstTransaction is the oldest, LastTransaction the newest one in effect
    /// (null when all are undone); those after it are undone and can be redone.
    /// </summary>
    public interface ITransactionManager
    {
        ITransaction FirstTransaction { get; }

        ITransaction LastTransaction { get; }

        int Count { get; }

        void Undo();

        void Redo();

        bool Contains(ITransaction transaction);

        /// <summary>Raised when a transaction is added, undone or redone.</summary>
        event Action TransactionOrderModified;
    }
}
