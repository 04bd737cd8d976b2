namespace Elvora.ApplicationPlatform.Core.FileManager
{
    /// <summary>A file or folder of a project drive, local or remote.</summary>
    public interface IResource
    {
    }
}
