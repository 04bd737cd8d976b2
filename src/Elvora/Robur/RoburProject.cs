using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elvora.ApplicationPlatform;
using Elvora.FoundationClasses;
using Elvora.Stg;

namespace Elvora.Robur
{
    /// <summary>An open Robur project: a folder with its project file and its models, the drawings in it.</summary>
    public class RoburProject
    {
        /// <summary>The extension of the project file, without its dot.</summary>
        public const string MdbExtension = "rbprojx";

        /// <summary>The extension of a model file.</summary>
        public const string ModelExtension = ".drw";

        public RoburProject(Project project)
        {
            Project = project;
            URI = URI.Parse(Path.GetDirectoryName(project.URI.LocalPath));
        }

        public Project Project { get; private set; }

        /// <summary>The project folder.</summary>
        public URI URI { get; private set; }

        public bool IsRemote
        {
            get { return !Project.URI.IsLocal; }
        }

        /// <summary>The web store's folder of a project opened for writing from there; its changes go there on closing.</summary>
        public Elvora.ApplicationPlatform.Core.FileManager.IResource2 Store { get; set; }

        /// <summary>Other stores that keep parts of the project; none here.</summary>
        public IEnumerable<URI> CornerStorages
        {
            get { return Enumerable.Empty<URI>(); }
        }
    }

    /// <summary>What the project file keeps: the project's file name, comments and the master's project file.</summary>
    public class RoburProjectModel
    {
        public string Name { get; set; }

        public string Comments { get; set; }

        /// <summary>The project file of the master this project is a working copy of; null for none.</summary>
        public string MasterPath { get; set; }

        public static RoburProjectModel Load(URI uri)
        {
            StgNode node = StgNode.Load(uri.LocalPath);
            return new RoburProjectModel { Name = node.GetAttributeString("Name"), Comments = node.GetAttributeString("Comments"), MasterPath = node.GetAttributeString("MasterPath") };
        }

        public void Save(URI uri)
        {
            StgNode node = new StgNode(null, "Project");
            node.SetAttributeString("Name", Name);
            node.SetAttributeString("Comments", Comments);
            node.SetAttributeString("MasterPath", MasterPath);
            node.Save(uri.LocalPath);
        }
    }

    /// <summary>The project file of a Robur project opened through an editor.</summary>
    public class RoburProjectDocument : System.IDisposable
    {
        private readonly ElvoraProjectEditor editor;

        public RoburProjectDocument(ElvoraProjectEditorUsingProjectModel editor)
        {
            this.editor = editor;
            Model = RoburProjectModel.Load(editor.URI);
        }

        public RoburProjectModel Model { get; private set; }

        public void Save()
        {
            Model.Save(editor.URI);
        }

        public void Dispose()
        {
        }
    }
}
