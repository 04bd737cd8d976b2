/*
 * DoInit fills the list. It reads each model file's last write time once, keeps the ticks in a
 * ProjectModelComparer and sorts newest first. It then adds a row per model, with one image shared
 * by all models of the same file extension. Double-clicking presses Open, and Execute returns the
 * selected row's Tag.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.Core;

namespace ProjectDialogs
{
    /// <summary>
    /// Lists the models of a project, the last changed first, with the time of the change; the
    /// primary button returns the chosen one.
    /// </summary>
    internal class ProjectListDlg : Elvora.Controls.Dialogs.StoredDlg
    {
        private ModelProject m_Project;
        private Dictionary<string, int> m_Indices;
        private IContainer components;
        private ListView lvProjects;
        private ImageList ilProjects;
        private Button primaryButton;
        private Button secondaryButton;

        private ProjectListDlg(ModelProject project)
        {
            m_Project = project;
            InitializeComponent();
        }

        /// <summary>The model chosen from the project's list; null when cancelled or none is chosen.</summary>
        public static IProjectModel Execute(ModelProject project)
        {
            using (ProjectListDlg dlg = new ProjectListDlg(project))
            {
                return dlg.ShowDialog() == DialogResult.OK && dlg.lvProjects.SelectedItems.Count > 0 ? (IProjectModel)dlg.lvProjects.SelectedItems[0].Tag : null;
            }
        }

        /// <summary>A row for each model, an image for each kind of model file.</summary>
        protected override void DoInit()
        {
            // The dictionary's key set becomes the model list. A file that does not exist gets the
            // earliest time the API returns, so it sorts last.
            ProjectModelComparer comparer = new ProjectModelComparer { orders = m_Project.Models.ToDictionary(model => model, model => File.GetLastWriteTimeUtc(model.URI.LocalPath).Ticks) };
            List<IProjectModel> models = comparer.orders.Keys.ToList();
            models.Sort(comparer.Compare);
            foreach (IProjectModel model in models)
            {
                string kind = Path.GetExtension(model.URI.LocalPath);
                int index;
                // Each extension gets one image, created the first time it is seen: models ending
                // .a, .a and .b add two images, at indices 0 and 1.
                if (!m_Indices.TryGetValue(kind, out index))
                {
                    ilProjects.Images.Add(Imaging.ResourceLoader.CreateImage(16, kind));
                    m_Indices[kind] = index = ilProjects.Images.Count - 1;
                }

                // The stored UTC ticks are turned back into a local time in the short "g" pattern,
                // so the shown time and the sort use the same reading.
                ListViewItem item = new ListViewItem(new[] { model.Name, new System.DateTime(comparer.orders[model], System.DateTimeKind.Utc).ToLocalTime().ToString("g") }, index) { Tag = model };
                lvProjects.Items.Add(item);
            }

            // Preselects the newest row so Open works without a click.
            if (lvProjects.Items.Count > 0)
                lvProjects.Items[0].Selected = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls in code and reuses the base dialog's bAction and bAlternate as the
        /// Open and secondary buttons; m_Indices is created here because DoInit fills it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            m_Indices = new Dictionary<string, int>();
            ilProjects = new ImageList(components);
            lvProjects = new ListView { Name = "lvProjects", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, SmallImageList = ilProjects };
            lvProjects.Columns.Add("Model", 200);
            lvProjects.Columns.Add("Changed", 130);
            lvProjects.DoubleClick += delegate { primaryButton.PerformClick(); };
            primaryButton = bAction;
            secondaryButton = bAlternate;
            primaryButton.Text = "Open";
            Controls.Add(lvProjects);
            ClientSize = new System.Drawing.Size(360, 300);
            Text = "Models";
        }

        private sealed class ProjectModelComparer
        {
            public Dictionary<IProjectModel, long> orders;

            /// <summary>The greater order first.</summary>
            public int Compare(IProjectModel x, IProjectModel y)
            {
                // Comparing y against x gives descending order: ticks 900 and 500 put the 900
                // model first.
                return orders[y].CompareTo(orders[x]);
            }
        }
    }
}
