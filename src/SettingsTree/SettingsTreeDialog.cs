/*
 * Shows settings pages from a set of providers in a modal dialog, with a tree on the left and the
 * selected page on the right. When the handle is created, every moniker of every provider becomes
 * a node; the nodes are sorted, and the tree is built from their slash-separated paths. A panel is
 * created on its node's first selection and kept until the dialog closes. On OK, closing commits
 * every created panel, and ShowSettingsTree then updates and saves the user settings store. Pages
 * that are never selected are never created and so never committed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Controls.Common;

namespace SettingsTree
{
    internal class SettingsTreeDialog : Form
    {
        private TreeViewEx m_Tree;
        private IEnumerable m_Source;
        /// <summary>
        /// Every page found in the source, in sorted order. Each node holds its panel once that
        /// panel has been created.
        /// </summary>
        private List<SettingsTreeNode> m_Nodes;
        private bool m_ExpandAll;
        /// <summary>
        /// The node whose panel is visible. Panels of nodes selected earlier stay in Panel2,
        /// hidden.
        /// </summary>
        private SettingsTreeNode m_Current;
        private Button m_OkButton;
        private Button m_CancelButton;
        private SplitContainer m_Split;
        /// <summary>
        /// Path to select on opening. It changes to the shown page's name on each selection.
        /// </summary>
        private string m_SelectedPath;

        private SettingsTreeDialog()
        {
            InitializeComponent();

            m_Nodes = new List<SettingsTreeNode>();
        }

        /// <summary>
        /// Returns true only for OK, after every page has committed and the user settings are
        /// saved; the dialog and every panel it created are disposed before returning.
        /// </summary>
        public static bool ShowSettingsTree(IEnumerable source, string selectedPath, bool expandAll)
        {
            using (SettingsTreeDialog dlg = new SettingsTreeDialog())
            {
                dlg.m_Source = source;
                dlg.m_SelectedPath = selectedPath;
                dlg.m_ExpandAll = expandAll;

                // Cancel, or any result other than OK, returns false without updating or saving
                // the store.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                RootDataSave.Current.Update();
                RootDataSave.Current.Save();
                return true;
            }
        }

        private void InitializeComponent()
        {
            this.m_Split = new SplitContainer();
            this.m_Tree = new TreeViewEx();
            this.m_OkButton = new Button();
            this.m_CancelButton = new Button();
            this.m_Split.Panel1.SuspendLayout();
            this.m_Split.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_Split
            // 
            this.m_Split.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_Split.Location = new Point(12, 12);
            this.m_Split.Name = "m_Split";
            this.m_Split.Panel1.Controls.Add(this.m_Tree);
            this.m_Split.Size = new Size(660, 400);
            this.m_Split.SplitterDistance = 200;
            this.m_Split.TabIndex = 0;
            // 
            // m_Tree
            // 
            this.m_Tree.Dock = DockStyle.Fill;
            this.m_Tree.HideSelection = false;
            this.m_Tree.Name = "m_Tree";
            this.m_Tree.TabIndex = 0;
            this.m_Tree.AfterSelect += new TreeViewEventHandler(this.Tree_AfterSelect);
            // 
            // m_OkButton
            // 
            this.m_OkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_OkButton.DialogResult = DialogResult.OK;
            this.m_OkButton.Location = new Point(516, 424);
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.Size = new Size(75, 23);
            this.m_OkButton.TabIndex = 1;
            this.m_OkButton.Text = "OK";
            this.m_OkButton.UseVisualStyleBackColor = true;
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_CancelButton.DialogResult = DialogResult.Cancel;
            this.m_CancelButton.Location = new Point(597, 424);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new Size(75, 23);
            this.m_CancelButton.TabIndex = 2;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // SettingsTreeDialog
            // 
            this.AcceptButton = this.m_OkButton;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new Size(684, 459);
            this.Controls.Add(this.m_Split);
            this.Controls.Add(this.m_OkButton);
            this.Controls.Add(this.m_CancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsTreeDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.m_Split.Panel1.ResumeLayout(false);
            this.m_Split.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The nodes are built here because ShowDialog creates the handle only after
        /// ShowSettingsTree has set the source. Each run clears the list and fills it again.
        /// </summary>
        protected override void CreateHandle()
        {
            base.CreateHandle();

            m_Nodes.Clear();

            if (m_Source != null)
            {
                foreach (object item in m_Source)
                {
                    // Items that are not providers are skipped. With a SettingsProviderRegistry as
                    // an item, its ProviderEntry monikers become the nodes.
                    IUserSettingsProvider provider = item as IUserSettingsProvider;

                    if (provider == null)
                    {
                        continue;
                    }

                    IEnumerable monikers = provider.GetMonikers();

                    if (monikers == null)
                    {
                        continue;
                    }

                    foreach (object moniker in monikers)
                    {
                        m_Nodes.Add(new SettingsTreeNode(provider, moniker, provider.GetPath(moniker)));
                    }
                }
            }

            // Sorts by sort order, then by name in the current culture, so "Project" with order 9
            // follows any page with a lower order.
            m_Nodes.Sort(CompareNodes);

            // BeginUpdate and EndUpdate stop repainting while the tree is rebuilt, and the finally
            // block ends the update even if adding a node throws.
            m_Tree.BeginUpdate();
            try
            {
                m_Tree.Nodes.Clear();

                foreach (SettingsTreeNode node in m_Nodes)
                {
                    AddNode(node);
                }

                if (m_ExpandAll)
                {
                    ExpandNodes(m_Tree.Nodes);
                }
            }
            finally
            {
                m_Tree.EndUpdate();
            }

            // Falls back to the first root node when no path was given or no page has that exact
            // name. Setting SelectedNode raises AfterSelect, which creates and shows the panel.
            if (string.IsNullOrEmpty(m_SelectedPath) || !SelectPath(m_SelectedPath, m_Tree.Nodes))
            {
                if (m_Tree.Nodes.Count > 0)
                {
                    m_Tree.SelectedNode = m_Tree.Nodes[0];
                }
            }
        }

        /// <summary>
        /// On OK every created page commits; a page that refuses cancels the close. Panels are
        /// removed and disposed only when closing is not cancelled, so a cancelled close keeps
        /// their state.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (e.Cancel)
            {
                return;
            }

            // Only OK commits. The first page that returns false ends the loop, so later pages are
            // not committed and the dialog stays open.
            if (this.DialogResult == DialogResult.OK)
            {
                foreach (SettingsTreeNode node in m_Nodes)
                {
                    if (node.GetPanel() != null && !node.GetPanel().OnCommit(new CommitEventArgs(false)))
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }

            // Reached on Cancel as well as on a successful OK, so the panels are disposed either
            // way.
            foreach (SettingsTreeNode node in m_Nodes)
            {
                UserSettingsPanel panel = node.GetPanel();

                if (panel != null)
                {
                    m_Split.Panel2.Controls.Remove(panel);
                    panel.Dispose();
                    node.SetPanel(null);
                }
            }

            m_Current = null;
        }

        /// <summary>
        /// Matches siblings by exact text. A node first created as an intermediate folder, with a
        /// null Tag, is claimed by the first page whose full path ends there. A second page with
        /// the same path keeps the first page's tag and never appears.
        /// </summary>
        private TreeNode FindOrAddNode(TreeNodeCollection nodes, string text, SettingsTreeNode settingsNode)
        {
            foreach (TreeNode treeNode in nodes)
            {
                if (treeNode.Text == text)
                {
                    if (settingsNode != null && treeNode.Tag == null)
                    {
                        treeNode.Tag = settingsNode;
                    }

                    return treeNode;
                }
            }

            TreeNode result = nodes.Add(text);
            result.Tag = settingsNode;

            return result;
        }

        /// <summary>
        /// Splits the path on '/' and drops empty parts, so "/Proxy" and "Proxy" both give a root
        /// node "Proxy". "A/B" gives B under A, with only B tagged. A null or empty path adds
        /// nothing and returns null.
        /// </summary>
        private TreeNode AddNode(SettingsTreeNode node)
        {
            string name = node.GetName() ?? string.Empty;
            string[] parts = name.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

            TreeNodeCollection nodes = m_Tree.Nodes;
            TreeNode treeNode = null;

            for (int i = 0; i < parts.Length; i++)
            {
                treeNode = FindOrAddNode(nodes, parts[i], i == parts.Length - 1 ? node : null);
                nodes = treeNode.Nodes;
            }

            return treeNode;
        }

        private void ExpandNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode treeNode in nodes)
            {
                treeNode.Expand();
                ExpandNodes(treeNode.Nodes);
            }
        }

        private SettingsTreeNode GetSettingsNode(TreeNode treeNode)
        {
            if (treeNode == null)
            {
                return null;
            }

            return treeNode.Tag as SettingsTreeNode;
        }

        /// <summary>
        /// Searches depth-first, comparing the page's full name rather than the node text, with
        /// ordinal, case-sensitive equality; so "/Proxy" must be given with its leading slash.
        /// </summary>
        private bool SelectPath(string path, TreeNodeCollection nodes)
        {
            foreach (TreeNode treeNode in nodes)
            {
                SettingsTreeNode node = GetSettingsNode(treeNode);

                if (node != null && string.Equals(node.GetName(), path))
                {
                    m_Tree.SelectedNode = treeNode;
                    return true;
                }

                if (SelectPath(path, treeNode.Nodes))
                {
                    return true;
                }
            }

            return false;
        }

        public IEnumerable GetSource()
        {
            return m_Source;
        }

        /// <summary>
        /// Hides the previous page, then shows the new one, creating it on the first visit. Folder
        /// nodes that carry no page leave the right side empty.
        /// </summary>
        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SettingsTreeNode node = GetSettingsNode(e.Node);

            if (node == m_Current)
            {
                return;
            }

            if (m_Current != null && m_Current.GetPanel() != null)
            {
                m_Current.GetPanel().Visible = false;
            }

            m_Current = node;

            if (node == null)
            {
                return;
            }

            UserSettingsPanel panel = node.GetPanel();

            if (panel == null)
            {
                // If the provider returns null, m_Current stays set to this node and nothing is
                // shown. Creation is tried again on a later visit to the node.
                panel = node.GetProvider().CreatePanel(node.GetData());

                if (panel == null)
                {
                    return;
                }

                // SetPanel records the panel's designed size now, before Dock = Fill resizes it.
                node.SetPanel(panel);
                panel.OnInit(EventArgs.Empty);

                // Grows the dialog only by the positive shortfall in each direction. For example,
                // a 454×394 panel in a 456×400 area gives dw = -2 and dh = -6, so nothing changes,
                // while a 500×394 panel widens the dialog by 44.
                Size size = node.GetPanelSize();
                int dw = size.Width - m_Split.Panel2.ClientSize.Width;
                int dh = size.Height - m_Split.Panel2.ClientSize.Height;

                if (dw > 0 || dh > 0)
                {
                    this.ClientSize = new Size(this.ClientSize.Width + Math.Max(dw, 0), this.ClientSize.Height + Math.Max(dh, 0));
                }

                panel.Dock = DockStyle.Fill;
                m_Split.Panel2.Controls.Add(panel);
            }

            panel.Visible = true;
            m_SelectedPath = node.GetName();
        }

        private static int CompareNodes(SettingsTreeNode x, SettingsTreeNode y)
        {
            int result = x.GetSortOrder().CompareTo(y.GetSortOrder());

            if (result != 0)
            {
                return result;
            }

            return string.Compare(x.GetName(), y.GetName(), StringComparison.CurrentCulture);
        }

        /// <summary>
        /// One page in the tree: its provider and moniker, its path, a sort order read once at
        /// construction, and its panel once created.
        /// </summary>
        private class SettingsTreeNode
        {
            private IUserSettingsProvider m_Provider;
            private object m_Data;
            private UserSettingsPanel m_Panel;
            private string m_Name;
            private int m_SortOrder;
            private Size m_PanelSize;

            public SettingsTreeNode(IUserSettingsProvider provider, object data, string name)
            {
                m_Provider = provider;
                m_Data = data;
                m_Name = name;
                m_SortOrder = provider.GetSortOrder(data);
            }

            public IUserSettingsProvider GetProvider()
            {
                return m_Provider;
            }

            public object GetData()
            {
                return m_Data;
            }

            public string GetName()
            {
                return m_Name;
            }

            public UserSettingsPanel GetPanel()
            {
                return m_Panel;
            }

            public void SetPanel(UserSettingsPanel panel)
            {
                m_Panel = panel;

                if (panel != null)
                {
                    // Only a non-null panel updates the size, so clearing the panel on close keeps
                    // the last recorded size.
                    m_PanelSize = panel.Size;
                }
            }

            public Size GetPanelSize()
            {
                return m_PanelSize;
            }

            public int GetSortOrder()
            {
                return m_SortOrder;
            }

            public override string ToString()
            {
                return m_Name;
            }
        }
    }
}
