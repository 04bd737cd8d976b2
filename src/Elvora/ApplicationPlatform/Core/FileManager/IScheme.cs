namespace Elvora.ApplicationPlatform.Core.FileManager
{
    /// <summary>A kind of store the file manager opens addresses through.</summary>
    public interface IScheme
    {
        string Title { get; }

        IHashCalculator Hasher { get; }

        /// <summary>Signs in to the store, asking for the login when none is given yet; returns the login.</summary>
        string Connect();

        /// <summary>The resource at the store's path.</summary>
        IResource Open(string path, IResourceObserver observer);
    }
}
