namespace Elvora.ApplicationPlatform.Core.FileManager
{
    /// <summary>
    /// A file or folder of a store that keeps its own copy in a local cache: its content's hash,
    /// the transfers between the store and the cache, and the store's write lock.
    /// </summary>
    public interface IResource2 : IResource
    {
        /// <summary>Whether the store has it: a file opened by a new name has not until it is uploaded.</summary>
        bool Exists { get; }

        /// <summary>The hash of a file's content in the store, as Hasher makes it of a local file.</summary>
        string Hash { get; }

        long Size { get; }

        IHashCalculator Hasher { get; }

        /// <summary>Whether the store answers now; when it does not, the cache serves what was downloaded.</summary>
        bool CheckOnline();

        /// <summary>Drops the cached copy.</summary>
        void ClearCache();

        /// <summary>The folder of the name inside this one, made in the store when it has none.</summary>
        IResource CreateFolder(string name);

        void Delete();

        /// <summary>
        /// The content of the hash (the store's latest for null) written to the local path dst; a
        /// folder writes all it holds below dst.
        /// </summary>
        void Download(string hash, string dst);

        /// <summary>Keeps others from changing it in the store until UnlockWrite.</summary>
        void LockWrite();

        /// <summary>The file or folder of the relative path inside this folder; one not yet in the store does not exist.</summary>
        IResource Open(string alias);

        void UnlockWrite();

        /// <summary>
        /// The local file at path becomes the content in the store; for a folder each file below the
        /// local folder path that differs from the store's is sent.
        /// </summary>
        void Upload(string path);
    }
}
