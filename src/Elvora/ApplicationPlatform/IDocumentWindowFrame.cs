namespace Elvora.ApplicationPlatform
{
    /// <summary>The frame a document window is shown in.</summary>
    public interface IDocumentWindowFrame
    {
        IFramableDocumentWindow Document { get; }
    }
}
