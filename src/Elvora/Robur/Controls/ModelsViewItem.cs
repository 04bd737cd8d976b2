using System.Drawing;
using System.Windows.Forms;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationPlatform.Core;
using ModelDescriptors;
using Env = Elvora.Robur.Environment.Environment;

namespace Elvora.Robur.Controls
{
    /// <summary>A row of the models view: a model, its icon, and whether it shows.</summary>
    internal class ModelsViewItem : ListViewItem
    {
        private ModelsViewItem(string text)
            : base(text)
        {
        }

        public enum State
        {
            Checked,
            Unchecked
        }

        public IProjectModel Model { get; private set; }

        public Bitmap Icon { get; private set; }

        /// <summary>The model's open document window; null when it has none.</summary>
        public IDocumentWindow ProjectView
        {
            get
            {
                IDocumentWindow window;
                return ((App.Project.ProjectHost)Env.App.Project).TryGetWindow(Model.URI.ToString(), out window) ? window : null;
            }
        }

        public static ModelsViewItem CreateItem(IProjectModel model, State state, string text, Bitmap icon)
        {
            return new ModelsViewItem(text) { Model = model, Checked = state == State.Checked, Icon = icon, ImageKey = text };
        }

        public void SetFont(Font font)
        {
            Font = font;
        }
    }

    internal static class ModelsViewGroups
    {
        /// <summary>The group of the rows of the model's project, added when it has none yet.</summary>
        public static ListViewGroup GroupFor(this ListViewGroupCollection groups, IProjectModel model)
        {
            RoburProject project = model as RoburProject ?? ((ModelDescriptor)model).Project;
            return groups[project.URI.ToString()] ?? groups.Add(project.URI.ToString(), project.Name);
        }
    }
}
