namespace Elvora.Robur.Resources
{
    /// <summary>The folders the application's images come from.</summary>
    public enum ResourceFolder
    {
        Controls
    }
}
