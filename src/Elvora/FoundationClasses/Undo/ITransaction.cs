using Elvora.FoundationClasses.Persist;

namespace Elvora.FoundationClasses.Undo
{
    /// <summary>One undoable step; transactions are chained from the oldest to the newest.</summary>
    public interface ITransaction
    {
        ITransaction NextTransaction { get; }

        bool IsCheckPoint { get; }

        string Description { get; }

        /// <summary>The object the step changed.</summary>
        IDataLink IdObject { get; }
    }
}
