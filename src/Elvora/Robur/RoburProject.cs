using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationPlatform.Core;
using Elvora.ApplicationPlatform.UserSettings.ProjectConfigurationSettings;
using Elvora.FoundationClasses;
using Elvora.Stg;
using ModelDescriptors;

namespace Elvora.Robur
{
    /// <summary>An open Robur project: a folder with its project file and its models, the drawings in it.</summary>
    public class RoburProject : ModelProject, IProjectModel
    {
        /// <summary>The file in the project folder that keeps the project's configurations.</summary>
        public const string ConfigurationsFile = "configurations.stg";

        private readonly Dictionary<IProjectModel, int> hiddenModels = new Dictionary<IProjectModel, int>();
        private List<ProjectConfigurationInfo> configurations;

        /// <summary>The extension of the project file, without its dot.</summary>
        public const string ProjectExtension = "rbprojx";

        /// <summary>The extension of a model file.</summary>
        public const string ModelExtension = ".drw";

        public RoburProject(Project project)
        {
            Project = project;
            URI = URI.Parse(Path.GetDirectoryName(project.URI.LocalPath));
            Table = new ModelDescriptor(this, project.URI);
        }

        public string Name
        {
            get { return Project.Name; }
        }

        /// <summary>The project its models belong to: this one.</summary>
        public Project Host
        {
            get { return Project; }
        }

        /// <summary>The project's own table: its project file.</summary>
        public IProjectModel Table { get; private set; }

        /// <summary>The models (the project itself and its table among them) that the models view hides.</summary>
        public Dictionary<IProjectModel, int> HiddenModels
        {
            get { return hiddenModels; }
        }

        public bool IsProjectHidden
        {
            get { return IsHidden(this); }
        }

        /// <summary>The drawings of the project folder, by name.</summary>
        public override IEnumerable<IProjectModel> Models
        {
            get { return Directory.GetFiles(URI.LocalPath, "*" + ModelExtension).OrderBy(file => file, System.StringComparer.OrdinalIgnoreCase).Select(file => new ModelDescriptor(this, URI.Parse(file))).ToList(); }
        }

        /// <summary>The project's configurations; with none kept, one of all its models.</summary>
        public List<ProjectConfigurationInfo> Configurations
        {
            get
            {
                if (configurations == null)
                {
                    configurations = ProjectConfigurationInfo.Load(URI.Combine(ConfigurationsFile).LocalPath);
                    if (configurations.Count == 0)
                        configurations.Add(new ProjectConfigurationInfo(null) { Name = Properties.Resources.sAllModels, Active = true });
                }

                return configurations;
            }
        }

        public bool IsHidden(IProjectModel model)
        {
            return hiddenModels.ContainsKey(model);
        }

        public void SaveConfigurations()
        {
            ProjectConfigurationInfo.Save(URI.Combine(ConfigurationsFile).LocalPath, Configurations);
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
