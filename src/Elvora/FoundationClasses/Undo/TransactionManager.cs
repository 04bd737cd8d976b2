/*
 * Keeps a linear undo history as a list of steps plus a count of those in effect: entries before
 * that count are done, and the rest are undone and can be redone. Add records a step the caller
 * has already performed, unless a CreateTransaction handler cancels it, in which case its undo
 * runs at once. Between BeginGroup and EndGroup, Add only gathers actions, and EndGroup turns them
 * into one step. Add, Undo and Redo each raise TransactionOrderModified after changing the
 * history.
 */
using System;
using System.Collections.Generic;
using Elvora.FoundationClasses.Persist;

namespace Elvora.FoundationClasses.Undo
{
    /// <summary>
    /// A linear undo history. A new transaction drops the undone ones after the current position.
    /// </summary>
    public class TransactionManager : ITransactionManager
    {
        /// <summary>
        /// Oldest first; each Transaction looks up its successor here.
        /// </summary>
        private readonly List<Transaction> transactions = new List<Transaction>();
        /// <summary>
        /// The number of leading entries in effect, from 0 to transactions.Count; LastTransaction
        /// is the entry just before it.
        /// </summary>
        private int applied;
        /// <summary>
        /// Non-null only while a group is open; Add tests groupUndo to choose between gathering and
        /// recording.
        /// </summary>
        private List<Action> groupUndo, groupRedo;
        private string groupDescription;
        private IDataLink groupChanged;

        public ITransaction FirstTransaction
        {
            get { return transactions.Count > 0 ? transactions[0] : null; }
        }

        public ITransaction LastTransaction
        {
            get { return applied > 0 ? transactions[applied - 1] : null; }
        }

        public int Count
        {
            get { return transactions.Count; }
        }

        public event Action TransactionOrderModified;

        /// <summary>Raised before a transaction is recorded; a handler can refuse it.</summary>
        public event EventHandler<CreateTransactionEventArgs> CreateTransaction;

        /// <summary>
        /// Records a step that has already been done, with the actions that undo and redo it; a
        /// step that a CreateTransaction handler refuses is undone and not recorded (null).
        /// </summary>
        public ITransaction Add(string description, IDataLink changed, Action undo, Action redo)
        {
            // Undo actions go to the front so they run newest first, and redo actions go to the
            // back so they replay in order; nothing is recorded or announced yet.
            if (groupUndo != null)
            {
                groupUndo.Insert(0, undo);
                groupRedo.Add(redo);
                return null;
            }
            Transaction transaction = new Transaction(this, description, changed, undo, redo);
            CreateTransactionEventArgs e = new CreateTransactionEventArgs(transaction);
            if (CreateTransaction != null)
                CreateTransaction(this, e);
            if (e.Cancel)
            {
                // The refused step has already been done, so running its undo puts the data back
                // as it was before the step.
                undo();
                return null;
            }
            // Drops the redoable tail: with 5 entries and applied 3, entries 3 and 4 go, the new
            // step becomes entry 3, and applied becomes 4.
            transactions.RemoveRange(applied, transactions.Count - applied);
            transactions.Add(transaction);
            applied++;
            OnModified();
            return transaction;
        }

        /// <summary>Gathers the steps added until EndGroup into one transaction with the description.</summary>
        public void BeginGroup(string description, IDataLink changed)
        {
            groupDescription = description;
            groupChanged = changed;
            groupUndo = new List<Action>();
            groupRedo = new List<Action>();
        }

        /// <summary>Adds the steps gathered as one transaction, if there are any, or undoes them when cancelled.</summary>
        public void EndGroup(bool cancel)
        {
            List<Action> undo = groupUndo, redo = groupRedo;
            // Clearing the fields first makes the Add below record the combined step instead of
            // gathering it into the group again.
            groupUndo = groupRedo = null;
            // On cancel, the gathered undo actions run newest first and nothing is recorded; an
            // empty group records nothing either.
            if (cancel)
                undo.ForEach(action => action());
            else if (undo.Count > 0)
                Add(groupDescription, groupChanged, () => undo.ForEach(action => action()), () => redo.ForEach(action => action()));
        }

        public void Undo()
        {
            if (applied == 0)
                return;
            // Decrementing first selects the newest step in effect: applied 3 runs entry 2's undo
            // and leaves applied at 2.
            transactions[--applied].undo();
            OnModified();
        }

        public void Redo()
        {
            if (applied == transactions.Count)
                return;
            // Redoes the oldest undone step, entry number applied, and then counts it as in
            // effect.
            transactions[applied++].redo();
            OnModified();
        }

        public bool Contains(ITransaction transaction)
        {
            // A transaction of another type becomes null here, and Add never stores null, so the
            // result is false.
            return transactions.Contains(transaction as Transaction);
        }

        private void OnModified()
        {
            if (TransactionOrderModified != null)
                TransactionOrderModified();
        }

        private class Transaction : ITransaction
        {
            private readonly TransactionManager manager;
            internal readonly Action undo;
            internal readonly Action redo;

            public Transaction(TransactionManager manager, string description, IDataLink changed, Action undo, Action redo)
            {
                this.manager = manager;
                this.undo = undo;
                this.redo = redo;
                Description = description;
                IdObject = changed;
            }

            public ITransaction NextTransaction
            {
                get
                {
                    // IndexOf gives -1 for a dropped transaction, which makes index 0 and the
                    // result null; the last entry also gives null. Undone entries still count as
                    // next.
                    int index = manager.transactions.IndexOf(this) + 1;
                    return index > 0 && index < manager.transactions.Count ? manager.transactions[index] : null;
                }
            }

            public bool IsCheckPoint
            {
                get { return false; }
            }

            public string Description { get; private set; }

            public IDataLink IdObject { get; private set; }
        }
    }
}
