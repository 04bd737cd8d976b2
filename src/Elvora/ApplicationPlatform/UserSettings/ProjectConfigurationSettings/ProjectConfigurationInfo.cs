using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Elvora.Stg;

namespace Elvora.ApplicationPlatform.UserSettings.ProjectConfigurationSettings
{
    /// <summary>
    /// A configuration of a project: its name and description, whether it is the active one, and
    /// for each model it names (an entry of the same kind under it) whether the model shows,
    /// whether it is the current one, and the states of its layers.
    /// </summary>
    public class ProjectConfigurationInfo
    {
        private readonly List<ProjectConfigurationInfo> models = new List<ProjectConfigurationInfo>();

        public ProjectConfigurationInfo(ProjectConfigurationInfo parent)
        {
            Parent = parent;
            Visible = true;
            LayerStatesType = new LayerStates();
        }

        [Browsable(false)]
        public ProjectConfigurationInfo Parent { get; private set; }

        [ReadOnly(true)]
        public string Name { get; set; }

        [ReadOnly(true)]
        public string Description { get; set; }

        [Browsable(false)]
        public bool Visible { get; set; }

        /// <summary>The active configuration of the project; for a model, the current model.</summary>
        [Browsable(false)]
        public bool Active { get; set; }

        [Browsable(false)]
        public List<ProjectConfigurationInfo> Models
        {
            get { return models; }
        }

        [Browsable(false)]
        public LayerStates LayerStatesType { get; set; }

        /// <summary>The entry of the model of that name; null when the configuration names none.</summary>
        public ProjectConfigurationInfo Find(string model)
        {
            return models.FirstOrDefault(entry => entry.Name == model);
        }

        /// <summary>A deep copy under another parent.</summary>
        public ProjectConfigurationInfo Clone(ProjectConfigurationInfo parent)
        {
            ProjectConfigurationInfo copy = new ProjectConfigurationInfo(parent) { Name = Name, Description = Description, Visible = Visible, Active = Active };
            copy.models.AddRange(models.Select(model => model.Clone(copy)));
            foreach (LayerState state in LayerStatesType)
                copy.LayerStatesType.Add(new LayerState { Layer = state.Layer, Visible = state.Visible });
            return copy;
        }

        /// <summary>The configurations kept in the file; none when there is no file.</summary>
        public static List<ProjectConfigurationInfo> Load(string file)
        {
            return File.Exists(file) ? StgNode.Load(file).ValueNodes.Select(node => Read(node, null)).ToList() : new List<ProjectConfigurationInfo>();
        }

        public static void Save(string file, IEnumerable<ProjectConfigurationInfo> configurations)
        {
            StgNode root = new StgNode(null, "Configurations");
            foreach (ProjectConfigurationInfo configuration in configurations)
                configuration.Write(new StgNode(root, "Configuration"));
            root.Save(file);
        }

        private static ProjectConfigurationInfo Read(StgNode node, ProjectConfigurationInfo parent)
        {
            ProjectConfigurationInfo info = new ProjectConfigurationInfo(parent)
            {
                Name = node.GetAttributeString("Name"),
                Description = node.GetAttributeString("Description"),
                Visible = node.GetAttributeString("Visible") != "false",
                Active = node.GetAttributeString("Active") == "true"
            };
            foreach (StgNode child in node.ValueNodes)
            {
                if (child.Name == "Layer")
                    info.LayerStatesType.Add(new LayerState { Layer = child.GetAttributeString("Name"), Visible = child.GetAttributeString("Visible") != "false" });
                else
                    info.models.Add(Read(child, info));
            }

            return info;
        }

        private void Write(StgNode node)
        {
            node.SetAttributeString("Name", Name);
            node.SetAttributeString("Description", Description);
            node.SetAttributeString("Visible", Visible ? null : "false");
            node.SetAttributeString("Active", Active ? "true" : null);
            foreach (LayerState state in LayerStatesType)
            {
                StgNode layer = new StgNode(node, "Layer");
                layer.SetAttributeString("Name", state.Layer);
                layer.SetAttributeString("Visible", state.Visible ? null : "false");
            }

            foreach (ProjectConfigurationInfo model in models)
                model.Write(new StgNode(node, "Model"));
        }

        /// <summary>The states of a model's layers, one row each.</summary>
        public class LayerStates : BindingList<LayerState>
        {
        }

        public class LayerState
        {
            [ReadOnly(true)]
            public string Layer { get; set; }

            public bool Visible { get; set; }
        }
    }
}
