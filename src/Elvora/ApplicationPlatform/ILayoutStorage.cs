using Elvora.Stg;

namespace Elvora.ApplicationPlatform
{
    /// <summary>Keeps the layout of a document frame in a settings node and puts it back.</summary>
    public interface ILayoutStorage
    {
        bool Applay(StgNode node, IDocumentWindowFrame frame);

        bool Scrape(StgNode node, StgNode defaults, IDocumentWindowFrame frame);
    }
}
