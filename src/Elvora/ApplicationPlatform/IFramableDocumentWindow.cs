namespace Elvora.ApplicationPlatform
{
    /// <summary>A document window that can be put in a frame of the main window.</summary>
    public interface IFramableDocumentWindow : IDocumentWindow
    {
    }
}
