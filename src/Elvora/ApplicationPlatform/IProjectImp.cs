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

        void OpenDocumentReadOnly(URI uri, bool floating, bool keepOpen);

        /// <summary>Closes the project's windows; false when one refuses and the project stays open.</summary>
        bool Close();
    }
}
