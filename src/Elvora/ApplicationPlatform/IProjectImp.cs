using Elvora.FoundationClasses;
using Elvora.FoundationClasses.Undo;

namespace Elvora.ApplicationPlatform
{
    /// <summary>The implementation behind an open project: its windows and transactions.</summary>
    public interface IProjectImp
    {
        TransactionManager TransactionManager { get; }

        IDocumentWindow ActiveDocument { get; }

        void OpenDocument(URI uri, bool floating, bool keepOpen);

        bool Close();
    }
}
