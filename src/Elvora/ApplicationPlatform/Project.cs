using Elvora.FoundationClasses;

namespace Elvora.ApplicationPlatform
{
    /// <summary>A project: the documents opened together and their undo history.</summary>
    public class Project
    {
        public Project(string name)
        {
            Name = name;
        }

        /// <summary>The project kept in the project file at the address.</summary>
        public Project(URI uri)
            : this(uri.Name)
        {
            URI = uri;
        }

        public string Name { get; private set; }

        /// <summary>The project file; null for the drawings opened without a project.</summary>
        public URI URI { get; private set; }
    }
}
