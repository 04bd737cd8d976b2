using System;

namespace Elvora.ApplicationPlatform
{
    /// <summary>A window that shows one document of a project.</summary>
    public interface IDocumentWindow
    {
        event EventHandler Load;
    }
}
