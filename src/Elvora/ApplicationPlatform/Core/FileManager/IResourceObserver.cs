namespace Elvora.ApplicationPlatform.Core.FileManager
{
    /// <summary>Watches the resources IScheme.Open gives; the web store tells it nothing.</summary>
    public interface IResourceObserver
    {
    }
}
