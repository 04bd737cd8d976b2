using Elvora.FoundationClasses;

namespace Elvora.ApplicationPlatform.Templates
{
    /// <summary>A project template file and the master project it was packed from.</summary>
    public class Template
    {
        public Template(string name, URI uri, string masterModelURI)
        {
            Name = name;
            URI = uri;
            MasterModelURI = masterModelURI;
        }

        public string Name { get; private set; }

        public URI URI { get; private set; }

        /// <summary>The project file of the master; null for none.</summary>
        public string MasterModelURI { get; private set; }
    }
}
