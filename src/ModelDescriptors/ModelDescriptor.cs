using System.IO;
using Elvora.ApplicationPlatform.Core;
using Elvora.FoundationClasses;
using Elvora.Robur;

namespace ModelDescriptors
{
    /// <summary>A model of a Robur project: a file of its folder; two descriptors of one file are equal.</summary>
    public class ModelDescriptor : IProjectModel
    {
        public ModelDescriptor(RoburProject project, URI uri)
        {
            Project = project;
            URI = uri;
        }

        public RoburProject Project { get; private set; }

        public URI URI { get; private set; }

        public string Name
        {
            get { return Path.GetFileNameWithoutExtension(URI.LocalPath); }
        }

        /// <summary>The file beside the model that keeps its variables.</summary>
        public string VariablesFile
        {
            get { return URI.LocalPath + ".variables"; }
        }

        public override bool Equals(object obj)
        {
            ModelDescriptor other = obj as ModelDescriptor;
            return other != null && other.URI.LocalPath == URI.LocalPath;
        }

        public override int GetHashCode()
        {
            return URI.LocalPath.GetHashCode();
        }
    }
}
