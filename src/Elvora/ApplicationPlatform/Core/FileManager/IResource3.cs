namespace Elvora.ApplicationPlatform.Core.FileManager
{
    /// <summary>A store's resource that has a title of its own and can be shown in a browser.</summary>
    public interface IResource3 : IResource2
    {
        string Title { get; }

        void Explore();
    }
}
