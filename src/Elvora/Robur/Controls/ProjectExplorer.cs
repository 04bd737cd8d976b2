namespace Elvora.Robur.Controls
{
    using App.Project;
    using Bootstrap;
    using Imaging;
    using ModelDescriptors;
    using Projects;
    using ProjectTreeControls;
    using PropertyCollections;
    using PropertyEvents;
    using PropertyModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Elvora.ApplicationPlatform;
    using Elvora.ApplicationPlatform.Core;
    using Elvora.ApplicationPlatform.Core.ModelAttributes;
    using Elvora.ApplicationPlatform.UserSettings.ProjectConfigurationSettings;
    using Elvora.Controls.Common;
    using Elvora.FoundationClasses;
    using Elvora.FoundationClasses.Diesel;
    using Env = Elvora.Robur.Environment.Environment;

    /// <summary>
    /// The Project explorer: the open project (its caption with the number of its models), the
    /// models the models view shows, each with the icons of its state, and the project's
    /// configurations, the active one in bold. A click opens a model; a model drags out as its
    /// file, and drawing files dropped here join the project; the right button offers a model's
    /// variables, and on the configurations makes one active, edits one or adds one. The tree
    /// follows the project: the active document, and the files of its folder every two seconds.
    /// </summary>
    internal class ProjectExplorer : UserControl
    {
        /// <summary>The states of a model, one bit each, in the order of their icons.</summary>
        internal const int StateError = 1, StateActive = 2, StateOn = 4, StateOff = 8, StateSynchronization = 16, StateConflict = 32,
            StateLockedBlue = 64, StateLockedRed = 128, StateLockedGreen = 256, StateAddedLocal = 512, StateAddedRemote = 1024,
            StateMasterError = 2048, StateMasterOnly = 4096, StateModifiedConflict = 8192, StateModifiedLocal = 16384,
            StateModifiedRemote = 32768, StateRemovedRemote = 65536;

        /// <summary>
        /// Cache record pairing a key and display text with its ModelDescriptor.
        /// </summary>
        private class IconCacheEntry
        {
            public string Key;
            public string DisplayText;
            public ModelDescriptor Item;
        }

        /// <summary>
        /// Each instance carries one configuration, so a handler with the plain EventArgs signature
        /// can tell which configuration was clicked.
        /// </summary>
        private sealed class ConfigurationClosure
        {
            public ProjectConfigurationInfo configuration;

            public void OnConfigurationClicked(object sender, EventArgs e)
            {
                AppCommon.ActivateConfiguration(configuration);
            }
        }

        
        private IContainer components;
        private TreeControl treeview;
        private Elvora.Controls.Common.ContextMenuEx contextMenu;
        private Timer timer;

        private Font m_Bold;
        private Brush m_Brush;
        /// <summary>
        /// Node picked up by ItemDrag, held for the drag events that follow it.
        /// </summary>
        private PropertyNode m_DragNode;
        /// <summary>
        /// Cache of built icons keyed by strings from GetIconKey. The default string comparer is
        /// ordinal and case-sensitive, so a key must be built the same way each time to hit the
        /// cache.
        /// </summary>
        private Dictionary<string, Image> m_Images;
        /// <summary>The states of the project's files against the master, by their paths in the project folder.</summary>
        private readonly Dictionary<string, int> m_MasterStates = new Dictionary<string, int>();
        /// <summary>The project m_MasterStates were read for.</summary>
        private RoburProject m_MasterStatesProject;
        private static float m_GuiScale;

        /// <summary>
        /// These images are static and shared by every explorer instance. Disposing them from one
        /// instance would affect all others.
        /// </summary>
        private static Image ic_coreitem;
        private static Image ic_model_error;
        private static Image ic_model_active;
        private static Image ic_model_on;
        private static Image ic_model_off;
        private static Image ic_model_synchronization;
        private static Image ic_model_conflict;
        private static Image ic_model_locked_blue;
        private static Image ic_model_locked_red;
        private static Image ic_model_locked_green;
        private static Image ic_ms_added_local;
        private static Image ic_ms_added_remote;
        private static Image ic_ms_error;
        private static Image ic_ms_master_only;
        private static Image ic_ms_modifed_conflict;
        private static Image ic_ms_modifed_local;
        private static Image ic_ms_modifed_remote;
        private static Image ic_ms_removed_remote;

        /// <summary>
        /// Runs once, before the first instance or static member is used. An exception here becomes
        /// a TypeInitializationException and leaves the type unusable for the rest of the
        /// AppDomain.
        /// </summary>
        static ProjectExplorer()
        {
            // Kept first, so the GUI scale read and the resource loads below run after startup
            // initialization.
            Startup2.EnsureInitialized();
            // Assigned only here, so the scale stays fixed for the life of the process.
            m_GuiScale = GdiHelp.GetGuiScaling();
            // The base item image is size 16, while every state image below is size 8, half of it.
            ic_coreitem = ResourceLoader.CreateImage(16, "");
            ic_model_error = ResourceLoader.CreateImage(8, "");
            ic_model_active = ResourceLoader.CreateImage(8, "");
            ic_model_on = ResourceLoader.CreateImage(8, "");
            ic_model_off = ResourceLoader.CreateImage(8, "");
            ic_model_synchronization = ResourceLoader.CreateImage(8, "");
            ic_model_conflict = ResourceLoader.CreateImage(8, "");
            ic_model_locked_blue = ResourceLoader.CreateImage(8, "");
            ic_model_locked_red = ResourceLoader.CreateImage(8, "");
            ic_model_locked_green = ResourceLoader.CreateImage(8, "");
            ic_ms_added_local = ResourceLoader.CreateImage(8, "");
            ic_ms_added_remote = ResourceLoader.CreateImage(8, "");
            ic_ms_error = ResourceLoader.CreateImage(8, "");
            ic_ms_master_only = ResourceLoader.CreateImage(8, "");
            ic_ms_modifed_conflict = ResourceLoader.CreateImage(8, "");
            ic_ms_modifed_local = ResourceLoader.CreateImage(8, "");
            ic_ms_modifed_remote = ResourceLoader.CreateImage(8, "");
            ic_ms_removed_remote = ResourceLoader.CreateImage(8, "");
        }

        public ProjectExplorer()
        {
            InitializeComponent();
            m_Images = new Dictionary<string, Image>();
            m_Bold = new Font(Font, FontStyle.Bold);
            Env.App.ActiveDocumentChanged += OnActiveDocumentChanged;
            RefreshTree();
        }

        /// <summary>The right button on the configurations offers each to make active, and edits the one under the pointer.</summary>
        private void Config_MouseUp(object sender, MouseEventArgs e)
        {
            PropertyNode node = treeview.GetNodeAt(e.Location);
            if (e.Button != MouseButtons.Right || node == null || (node.Id != "configuration" && node.Id != "configurations"))
                return;
            RoburProject project = AppCommon.CurrentProject;
            contextMenu.Items.Clear();
            foreach (ProjectConfigurationInfo configuration in project.Configurations)
            {
                ConfigurationClosure closure = new ConfigurationClosure { configuration = configuration };
                contextMenu.Items.Add(new ToolStripMenuItem(configuration.Name, null, closure.OnConfigurationClicked) { Checked = configuration.Active });
            }

            contextMenu.Items.Add(new ToolStripSeparator());
            ProjectConfigurationInfo chosen = node.Tag as ProjectConfigurationInfo;
            if (chosen != null)
            {
                contextMenu.Items.Add("Edit...", null, delegate
                {
                    if (!ModifyProjectConfigurationDlg.Execute(chosen))
                        return;
                    project.SaveConfigurations();
                    if (chosen.Active)
                        AppCommon.ActivateConfiguration(chosen);
                    RefreshTree();
                });
            }

            contextMenu.Items.Add("New", null, delegate
            {
                project.Configurations.Add(new ProjectConfigurationInfo(null) { Name = Properties.Resources.sConfiguration + " " + (project.Configurations.Count + 1) });
                project.SaveConfigurations();
                RefreshTree();
            });
            contextMenu.Show(treeview, e.Location);
        }

        /// <summary>A click on a model opens it in a document tab, or brings its tab forward.</summary>
        private void treeview_AfterSelect(object sender, PropertyNodeEventArgs e)
        {
            if (e.Node.Id == "model")
                Env.App.Project.OpenDocument(((IProjectModel)e.Node.Tag).URI, false, true);
        }

        private void treeview_DragOver(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            e.Effect = m_DragNode == null && AppCommon.CurrentProject != null && files != null && files.Any(file => file.EndsWith(RoburProject.ModelExtension)) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void treeview_DragEnter(object sender, DragEventArgs e)
        {
            treeview_DragOver(sender, e);
        }

        /// <summary>The dropped drawings are copied into the project folder, but for those it has already.</summary>
        private void treeview_DragDrop(object sender, DragEventArgs e)
        {
            foreach (string file in ((string[])e.Data.GetData(DataFormats.FileDrop)).Where(file => file.EndsWith(RoburProject.ModelExtension)))
            {
                string target = Path.Combine(AppCommon.CurrentProject.URI.LocalPath, Path.GetFileName(file));
                if (!File.Exists(target))
                    File.Copy(file, target);
            }

            RefreshTree();
        }

        /// <summary>A model drags out as its file.</summary>
        private void treeview_ItemDrag(object sender, PropertyNodeEventArgs e)
        {
            if (e.Node.Id != "model")
                return;
            m_DragNode = e.Node;
            try
            {
                treeview.DoDragDrop(new DataObject(DataFormats.FileDrop, new[] { ((IProjectModel)e.Node.Tag).URI.LocalPath }), DragDropEffects.Copy);
            }
            finally
            {
                m_DragNode = null;
            }
        }

        /// <summary>The right button on a model offers its variables.</summary>
        private void treeview_MouseClick(object sender, MouseEventArgs e)
        {
            PropertyNode node = treeview.GetNodeAt(e.Location);
            if (e.Button != MouseButtons.Right || node == null || node.Id != "model")
                return;
            ModelDescriptor model = (ModelDescriptor)node.Tag;
            contextMenu.Items.Clear();
            contextMenu.Items.Add("Variables...", null, delegate
            {
                bool readOnly = (File.GetAttributes(model.URI.LocalPath) & FileAttributes.ReadOnly) != 0;
                Dictionary<string, ModelAttribute> attributes = ModelAttribute.Load(model.VariablesFile);
                if (ModelVariablesDlg.Execute(attributes, readOnly) && !readOnly)
                    ModelAttribute.Save(model.VariablesFile, attributes);
            });
            contextMenu.Show(treeview, e.Location);
        }

        /// <summary>A double click on a configuration makes it active.</summary>
        private void treeview_DefaultAction(object sender, HandledEventArgs e)
        {
            ProjectConfigurationInfo configuration = treeview.HotNode == null ? null : treeview.HotNode.Tag as ProjectConfigurationInfo;
            if (configuration != null)
            {
                AppCommon.ActivateConfiguration(configuration);
                e.Handled = true;
            }
        }

        private void treeview_AfterExpand(object sender, PropertyNodeEventArgs e)
        {
            RepaintTree();
        }

        /// <summary>
        /// The tree follows the active document; the files' states against the master are read
        /// again for another project, and else at the timer's tick.
        /// </summary>
        private void OnActiveDocumentChanged(object sender, EventArgs e)
        {
            if (AppCommon.CurrentProject != m_MasterStatesProject)
                RefreshTree();
            else
                RepaintTree();
            IDocumentWindow active = Env.App.Project.ActiveDocument;
            if (active != null)
                ExpandPath(((global::Cad.Windows.DocumentWindowControl)active).UID);
        }

        /// <summary>
        /// A model's icon shows whether it is the active document, open or closed, read-only,
        /// and in a working project how it stands to its master since the two last matched; a
        /// configuration's shows whether it is the active one, which is also in bold.
        /// modifed is by ref so that nested calls all report into the caller's single flag.
        /// </summary>
        private void RefreshNode(PropertyNode node, ref bool modifed)
        {
            int flags = 0;
            Font font = null;
            if (node.Id == "model")
            {
                IDocumentWindow window;
                ProjectHost host = (ProjectHost)Env.App.Project;
                flags |= !host.TryGetWindow(node.Args, out window) ? StateOff : window == host.ActiveDocument ? StateActive : StateOn;
                string file = ((IProjectModel)node.Tag).URI.LocalPath;
                if ((File.GetAttributes(file) & FileAttributes.ReadOnly) != 0)
                    flags |= StateLockedRed;
                int master;
                if (m_MasterStates.TryGetValue(Path.GetFileName(file), out master))
                    flags |= master;
            }
            else if (node.Id == "configuration" && ((ProjectConfigurationInfo)node.Tag).Active)
            {
                flags |= StateActive;
                font = m_Bold;
            }

            string key = GetIconKey(node.Id, flags);
            Image image;
            if (!m_Images.TryGetValue(key, out image))
                m_Images[key] = image = CombinedImage(ic_coreitem, flags);
            if (node.Image != image || node.Font != font)
            {
                node.Image = image;
                node.Font = font;
                modifed = true;
            }
        }

        /// <summary>Reads the open project again and repaints what changed.</summary>
        public void RefreshTree()
        {
            ReadMasterStates();
            RepaintTree();
        }

        /// <summary>Repaints what changed of the open project, with its files' states against the master as last read.</summary>
        private void RepaintTree()
        {
            bool modifed = false;
            RefreshNodes(DieselScopeHost.CreateEngine(), treeview.Nodes, null, 0, ref modifed);
            if (modifed)
                treeview.PerformLayout();
        }

        /// <summary>
        /// For a working project, how each file stands to the master since their signatures last
        /// matched: added here, removed there, changed here, there or on both sides.
        /// </summary>
        private void ReadMasterStates()
        {
            m_MasterStates.Clear();
            RoburProject project = m_MasterStatesProject = AppCommon.CurrentProject;
            string master = project == null ? null : RoburProjectModel.Load(project.Project.URI).MasterPath;
            if (master == null)
                return;
            Dictionary<string, string> local = new Dictionary<string, string>(), remote = new Dictionary<string, string>();
            StartPage.FetchSignatures(project.URI, project.URI, local);
            URI masterFolder = URI.Parse(Path.GetDirectoryName(master));
            if (Directory.Exists(masterFolder.LocalPath))
                StartPage.FetchSignatures(masterFolder, masterFolder, remote);
            Dictionary<string, string> signatures = MasterSignatures.Load(project.URI).Files;
            foreach (KeyValuePair<string, string> file in local)
            {
                string known, now;
                if (!signatures.TryGetValue(file.Key, out known))
                    m_MasterStates[file.Key] = StateAddedLocal;
                else if (!remote.TryGetValue(file.Key, out now))
                    m_MasterStates[file.Key] = StateRemovedRemote;
                else
                    m_MasterStates[file.Key] = file.Value != known ? (now != known ? StateModifiedConflict : StateModifiedLocal) : now != known ? StateModifiedRemote : 0;
            }
        }

        /// <summary>Highlights the node of the model at the path, its parents opened and its row scrolled into view.</summary>
        public void ExpandPath(string path)
        {
            PropertyNode node = FindNode(treeview.Nodes, "model", path);
            if (node != null)
            {
                treeview.HotNode = node;
                treeview.ScrollNodeIntoView(node);
            }
        }

        /// <summary>The first node of the kind and argument, the nodes before their children.</summary>
        private PropertyNode FindNode(PropertyNodeCollection nodes, string id, string args)
        {
            Queue<PropertyNode> queue = new Queue<PropertyNode>();
            Enqueue(queue, nodes);
            while (queue.Count > 0)
            {
                PropertyNode node = queue.Dequeue();
                if (node.Id == id && node.Args == args)
                    return node;
                Enqueue(queue, node.Nodes);
            }

            return null;
        }

        /// <summary>
        /// Adding a whole collection to the queue keeps the nodes in collection order for first-in,
        /// first-out processing.
        /// </summary>
        private static void Enqueue(Queue<PropertyNode> queue, PropertyNodeCollection nodes)
        {
            foreach (PropertyNode node in nodes)
                queue.Enqueue(node);
        }

        /// <summary>
        /// Makes the nodes those the project has at the depth, under the node of args: the
        /// project; its models and the configurations; the configurations themselves. Each
        /// caption is a Diesel expression of the engine. Nodes kept keep their state.
        /// </summary>
        private void RefreshNodes(DieselEngine engine, PropertyNodeCollection nodes, string args, int depth, ref bool modifed)
        {
            RoburProject project = AppCommon.CurrentProject;
            List<KeyValuePair<PropertyNode, string>> wanted = new List<KeyValuePair<PropertyNode, string>>();
            if (depth == 0 && project != null)
                wanted.Add(Wanted(nodes, "project", project.Project.URI.ToString(), project, project.Name + " ($(Number))"));
            else if (depth == 1)
            {
                if (!project.IsProjectHidden)
                    wanted.AddRange(project.Models.Where(model => !project.IsHidden(model)).Select(model => Wanted(nodes, "model", model.URI.ToString(), model, model.Name)));
                wanted.Add(Wanted(nodes, "configurations", "configurations", null, Properties.Resources.sConfiguration));
            }
            else if (depth == 2 && args == "configurations")
                wanted.AddRange(project.Configurations.Select(configuration => Wanted(nodes, "configuration", configuration.Name, configuration, configuration.Name)));

            if (!wanted.Select(pair => pair.Key).SequenceEqual(nodes))
            {
                nodes.Clear();
                foreach (KeyValuePair<PropertyNode, string> pair in wanted)
                    nodes.Add(pair.Key);
                modifed = true;
            }

            foreach (KeyValuePair<PropertyNode, string> pair in wanted)
            {
                PropertyNode node = pair.Key;
                string text = engine.Evaluate(pair.Value);
                if (node.Text != text)
                {
                    node.Text = text;
                    modifed = true;
                }

                RefreshNode(node, ref modifed);
                RefreshNodes(engine, node.Nodes, node.Args, depth + 1, ref modifed);
            }
        }

        /// <summary>The node of the kind and argument, found among the nodes or made (open), with its tag, paired with its caption.</summary>
        private KeyValuePair<PropertyNode, string> Wanted(PropertyNodeCollection nodes, string id, string args, object tag, string caption)
        {
            PropertyNode node = FindNode(nodes, id, args) ?? new PropertyNode(id, args) { Expanded = true, ToolTip = args };
            node.Tag = tag;
            return new KeyValuePair<PropertyNode, string>(node, caption);
        }

        internal static Image[] GetStateIcons(int flags)
        {
            Image[] icons = { ic_model_error, ic_model_active, ic_model_on, ic_model_off, ic_model_synchronization, ic_model_conflict,
                ic_model_locked_blue, ic_model_locked_red, ic_model_locked_green, ic_ms_added_local, ic_ms_added_remote, ic_ms_error,
                ic_ms_master_only, ic_ms_modifed_conflict, ic_ms_modifed_local, ic_ms_modifed_remote, ic_ms_removed_remote };
            return icons.Where((icon, bit) => (flags & (1 << bit)) != 0).ToArray();
        }

        /// <summary>The image with the icons of the states at its corners: bottom left, bottom right, top right, top left.</summary>
        internal static Bitmap CombinedImage(Image bitmap, int flags)
        {
            Bitmap combined = new Bitmap(16, 16);
            Point[] corners = { new Point(0, 8), new Point(8, 8), new Point(8, 0), new Point(0, 0) };
            using (Graphics graphics = Graphics.FromImage(combined))
            {
                graphics.DrawImage(bitmap, 0, 0, 16, 16);
                Image[] icons = GetStateIcons(flags);
                for (int i = 0; i < icons.Length && i < corners.Length; i++)
                    graphics.DrawImage(icons[i], corners[i].X, corners[i].Y, 8, 8);
            }

            return combined;
        }

        private static string GetIconKey(string key, int flags)
        {
            return key + "|" + flags;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Env.App.ActiveDocumentChanged -= OnActiveDocumentChanged;
                if (components != null)
                    components.Dispose();
                m_Bold.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            treeview = new TreeControl { Name = "treeview", Dock = DockStyle.Fill, AllowDrop = true };
            contextMenu = new Elvora.Controls.Common.ContextMenuEx();
            components.Add(contextMenu);
            treeview.NodeClick += treeview_AfterSelect;
            treeview.NodeExpand += treeview_AfterExpand;
            treeview.ItemDrag += treeview_ItemDrag;
            treeview.DefaultAction += treeview_DefaultAction;
            treeview.MouseClick += treeview_MouseClick;
            treeview.MouseUp += Config_MouseUp;
            treeview.DragEnter += treeview_DragEnter;
            treeview.DragOver += treeview_DragOver;
            treeview.DragDrop += treeview_DragDrop;
            timer = new Timer(components) { Interval = 2000, Enabled = true };
            timer.Tick += delegate { if (Visible) RefreshTree(); };
            Controls.Add(treeview);
            Name = "ProjectExplorer";
        }

    }

}
