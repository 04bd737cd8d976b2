/*
 * Lists the active drawing's layers as check boxes under a root node named after the drawing. Each
 * box drives its layer's visibility. Refresh rebuilds the tree from the document. Checking a layer
 * sets its visibility and redraws the icons of it and its siblings, while a user check on the root
 * passes to every layer. Layers outside the project category cannot be checked or unchecked. Icons
 * are set by the LayerNode helper, whose constructor walks the tree and writes image indexes as it
 * goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elvora.ApplicationPlatform;
using Elvora.Cad.View;
using Elvora.Controls.Common;
using Elvora.Cad.Layer;
using Elvora.FoundationClasses;
using Elvora.FoundationClasses.Undo;
using Elvora.Robur.Environment;
using Elvora.Cad.Foundation;
using Env = Elvora.Robur.Environment.Environment;


namespace Elvora.Robur.Controls
{
    class LayerVisibilityForm : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Elvora.Controls.Common.TreeViewEx treeView;
        private Elvora.Controls.Common.ToolStripEx toolStrip;
        private System.Windows.Forms.ToolStripButton tsbRefresh;

        public LayerVisibilityForm()
        {
            InitializeComponent();
        }

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            RefreshView();
        }

        /// <summary>
        /// Reads the layers of the active drawing again into the tree, under a node named after
        /// the drawing; the tree shows only while a drawing is active.
        /// </summary>
        public void RefreshView()
        {
            CadView view = Env.App.ActiveDocument as CadView;
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            // CheckBoxes is set on every refresh, before any node is checked below.
            treeView.CheckBoxes = true;
            treeView.Visible = view != null;
            if (view != null)
            {
                TreeNode root = treeView.Nodes.Add(view.Document.Name);
                foreach (ILayer layer in view.Document.Layers)
                    InitLayer(root.Nodes.Add(layer.Name), layer, null);
                // The root is checked only when it has layers and none of them is hidden.
                root.Checked = root.Nodes.Count > 0 && root.Nodes.Cast<TreeNode>().All(n => n.Checked);
                // Built only for its side effect: setting the icons of the layers under the root.
                new LayerNode(root);
                root.Expand();
            }
            treeView.EndUpdate();
        }

        /// <summary>
        /// Any mode other than Hidden counts as checked; the last argument is not used.
        /// </summary>
        private void InitLayer(TreeNode node, ILayer layer, LayerNode old)
        {
            node.Tag = layer;
            node.Checked = layer.Visibility != VisibilityMode.Hidden;
        }

        /// <summary>
        /// Only layers of the project category can be shown or hidden here.
        /// </summary>
        private void treeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            ILayer layer = e.Node.Tag as ILayer;
            if (layer != null && !layer.Category.IsProjectCategory)
                e.Cancel = true;
        }

        /// <summary>
        /// A layer's check box shows or hides it in the view; the drawing's node passes its
        /// check on to every layer.
        /// </summary>
        private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            ILayer layer = e.Node.Tag as ILayer;
            if (layer != null)
            {
                layer.Visibility = e.Node.Checked ? VisibilityMode.Visible : VisibilityMode.Hidden;
                // Redraws the icons of the changed layer and its siblings.
                new LayerNode(e.Node.Parent);
            }
            else if (e.Action != TreeViewAction.Unknown)
            {
                // Each child check runs BeforeCheck, which may refuse it, and then this handler
                // for that layer.
                foreach (TreeNode node in e.Node.Nodes)
                    node.Checked = e.Node.Checked;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Ends by filling the tree, so the form shows the active drawing's layers as soon as it is
        /// built.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayerVisibilityForm));
            this.treeView = new Elvora.Controls.Common.TreeViewEx();
            System.Windows.Forms.ImageList imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip = new Elvora.Controls.Common.ToolStripEx();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.DirectBoardsManipulations = null;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = imageList1;
            this.treeView.Location = new System.Drawing.Point(0, 25);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.TipHandler = null;
            this.treeView.ToolTipNodeCreator = null;
            this.treeView.Visible = false;
            this.treeView.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeCheck);
            this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
            // 
            // imageList1
            // 
            imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            imageList1.TransparentColor = System.Drawing.Color.Transparent;
            imageList1.Images.SetKeyName(0, "Color");
            imageList1.Images.SetKeyName(1, "Color_inU");
            imageList1.Images.SetKeyName(2, "Black");
            imageList1.Images.SetKeyName(3, "Black_inU");
            // 
            // toolStrip
            // 
            this.toolStrip.DirectBoardsManipulations = null;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRefresh});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(150, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tsbRefresh.Image")));
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(23, 22);
            this.tsbRefresh.Text = "Обновить";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // LayerVisibilityForm
            // 
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.toolStrip);
            this.Name = "LayerVisibilityForm";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

            RefreshView();

        }
        /// <summary>
        /// Walks a node's children. A layer node in the project category whose IsIDUObjects is
        /// false gets icon 0 when shown, and 2 when hidden or transparent. Other layer nodes are
        /// left as they are. Children that are not layers are walked in turn and kept as entries of
        /// this list.
        /// </summary>
        private class LayerNode : List<LayerNode>
        {
            private bool m_Checked;

            public LayerNode(TreeNode parent)
            {

                for (int i = 0; i < parent.Nodes.Count; i++)
                {
                    TreeNode child = parent.Nodes[i];

                    if (child.Tag is ILayer)
                    {
                        ILayer layer = (ILayer)child.Tag;
                        if (!layer.Category.IsProjectCategory || layer.LayerContentDescriptor.IsIDUObjects)
                            continue;
                        switch (layer.Visibility)
                        {
                            case VisibilityMode.Hidden:
                                child.ImageIndex = 2;
                                break;
                            case VisibilityMode.Transparent:
                                child.ImageIndex = 2;
                                break;
                            default:
                                child.ImageIndex = 0;
                                break;
                        }
                    }
                    else
                    {
                        Add(new LayerNode(child));
                    }
                }
            }

            public bool GetChecked()
            {
                return m_Checked;
            }

            public void SetChecked(bool value)
            {
                m_Checked = value;
            }
        }
    }
}
