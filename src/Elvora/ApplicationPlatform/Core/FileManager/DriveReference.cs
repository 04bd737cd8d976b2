using Elvora.FoundationClasses;

namespace Elvora.ApplicationPlatform.Core.FileManager
{
    /// <summary>A place projects are kept in, as the drives list shows it.</summary>
    public class DriveReference
    {
        public DriveReference(string title, URI uri)
        {
            Title = title;
            URI = uri;
        }

        public string Title { get; private set; }

        public URI URI { get; private set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
