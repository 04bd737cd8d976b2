namespace Elvora.Robur.Controls
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;

	using PluginManagement;
	using Projects;
	using ProjectTreeControls;
	using PropertyEvents;
	using PropertyModel;
	using Elvora.ApplicationPlatform.Core;
	using Elvora.ApplicationPlatform.UserSettings.ProjectConfigurationSettings;
	using Elvora.Cad.Layer;
	using Elvora.Controls.Common;
	using Elvora.Dwg;
	using Elvora.FoundationClasses.Diesel;

	/// <summary>
	/// The models of the open project in a configuration: each shown or hidden, one of them the
	/// current one, and under each the states of its layers. The tree works on a copy of the
	/// configuration's entries, written back by UpdateProjectConfigurationInfo. Obsolete carries
	/// no message and no error flag, so existing uses still compile and only raise a warning.
	/// </summary>
	[Obsolete()]
	internal class ProjectConfigurationTreeView : TreeControl
	{
		private ProjectConfigurationInfo m_ProjectConfigurationInfo;
		private DieselEngine m_DieselEngine;
        private PluginRegistry m_PluginManager;
		private PropertyNode m_ActiveNode;
		private System.ComponentModel.IContainer components;
		private ContextMenuEx contextMenu;
		private Font m_Bold;
		private static readonly Image s_ModelImage = Imaging.ResourceLoader.CreateImage(16, "");

        public event NodeEventHandler SelectedNodeInvalidated;

		public ProjectConfigurationTreeView() 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>The configuration the tree shows; setting it builds the tree.</summary>
		public ProjectConfigurationInfo ProjectConfigurationInfo
		{
			get { return m_ProjectConfigurationInfo; }
			set { InitTree(value); }
		}

		public PropertyNode SelectedNode
		{
			get { return HotNode; }
		}

		/// <summary>The model node of the selection, or null.</summary>
		private PropertyNode SelectedModelNode
		{
			get
			{
				PropertyNode node = HotNode is LayerStatesComboBoxTreeNode ? HotNode.Parent : HotNode;
				return node != null && node.Tag is IProjectModel ? node : null;
			}
		}

		private IProjectModel SelectedModel
		{
			get
			{
				PropertyNode node = SelectedModelNode;
				return node == null ? null : (IProjectModel)node.Tag;
			}
		}

		private static ProjectConfigurationInfo Entry(PropertyNode node)
		{
			return ((LayerStatesComboBoxTreeNode)node.Nodes[0]).ProjectConfigurationInfo;
		}

		/// <summary>The node's icon shows whether the model shows and whether it is the current one, whose name is bold.</summary>
		private void UpdateNode(PropertyNode node)
		{
			ProjectConfigurationInfo entry = Entry(node);
			node.Image = ProjectExplorer.CombinedImage(s_ModelImage, (entry.Active ? ProjectExplorer.StateActive : 0) | (entry.Visible ? ProjectExplorer.StateOn : ProjectExplorer.StateOff));
			node.Font = entry.Active ? m_Bold ?? (m_Bold = new Font(Font, FontStyle.Bold)) : null;
			Invalidate();
		}

		private void SetVisibility(PropertyNode node, bool visibility)
		{
			Entry(node).Visible = visibility;
			UpdateNode(node);
		}

		private void SetSelectedModelActive()
		{
			m_ActiveNode = SelectedModelNode;
			foreach (PropertyNode node in Nodes)
			{
				Entry(node).Active = node == m_ActiveNode;
				UpdateNode(node);
			}
		}

		private void ProjectConfigurationTreeView_AfterSelect(object sender, PropertyNodeEventArgs e)
		{
			if (SelectedNodeInvalidated != null)
				SelectedNodeInvalidated(this, e);
		}

		/// <summary>
		/// These override the TreeControl mouse handlers. Base behaviour runs only if they call
		/// through to it.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Button != MouseButtons.Right)
				return;
			contextMenu.Items[2].Enabled = contextMenu.Items[3].Enabled = SelectedModel != null;
			contextMenu.Show(this, e.Location);
		}

		private void HideAllMenuItem_Click(object sender, EventArgs e)
		{
			foreach (PropertyNode node in Nodes)
				SetVisibility(node, false);
		}

		private void ShowAllMenuItem_Click(object sender, EventArgs e)
		{
			foreach (PropertyNode node in Nodes)
				SetVisibility(node, true);
		}

		/// <summary>A double click on a model makes it the current one.</summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (SelectedModel != null)
				SetSelectedModelActive();
		}

		private void ChangeVisibleMenuItem_Click(object sender, EventArgs e)
		{
			SetVisibility(SelectedModelNode, !Entry(SelectedModelNode).Visible);
		}

		private void MakeCurrentMenuItem_Click(object sender, EventArgs e)
		{
			SetSelectedModelActive();
		}

		/// <summary>
		/// The tree is built from the configuration info passed here, a node for each model of
		/// the open project. The fields above hold the state that later handlers work on.
		/// </summary>
		public void InitTree(ProjectConfigurationInfo projectConfigurationInfo)
		{
			m_ProjectConfigurationInfo = projectConfigurationInfo;
			m_ActiveNode = null;
			HotNode = null;
			Nodes.Clear();
			if (projectConfigurationInfo != null && AppCommon.CurrentProject != null)
			{
				m_DieselEngine = DieselScopeHost.CreateEngine();
				foreach (IProjectModel model in AppCommon.CurrentProject.Models)
				{
					ProjectConfigurationInfo entry = projectConfigurationInfo.Find(model.Name);
					AddModel(model, entry == null || entry.Visible, entry != null && entry.Active);
				}
			}

			PerformLayout();
		}

		/// <summary>
		/// The model's node, over a copy of its entry; the layer states hold a row for each layer
		/// of its drawing, those it has no state for yet as the drawing shows them.
		/// </summary>
		private void AddModel(IProjectModel model, bool visible, bool active)
		{
			ProjectConfigurationInfo entry = (m_ProjectConfigurationInfo.Find(model.Name) ?? new ProjectConfigurationInfo(null) { Name = model.Name }).Clone(m_ProjectConfigurationInfo);
			entry.Visible = visible;
			entry.Active = active;
			try
			{
				foreach (DrawingLayer layer in Drawing.Open(model.URI.LocalPath).Layers.Where(layer => !entry.LayerStatesType.Any(state => state.Layer == layer.Name)))
					entry.LayerStatesType.Add(new ProjectConfigurationInfo.LayerState { Layer = layer.Name, Visible = layer.Visibility != VisibilityMode.Hidden });
			}
			catch (Exception e) when (e is IOException || e is DwgException)
			{
			}

			PropertyNode node = new PropertyNode("model", model.URI.ToString()) { Text = m_DieselEngine.Evaluate(model.Name), Tag = model };
			node.Nodes.Add(new LayerStatesComboBoxTreeNode(entry) { Text = "Layer states" });
			Nodes.Add(node);
			UpdateNode(node);
			if (active)
				m_ActiveNode = node;
		}

		/// <summary>Writes the models' states, as the tree holds them, into the configuration.</summary>
		public void UpdateProjectConfigurationInfo()
		{
			foreach (PropertyNode node in Nodes)
			{
				ProjectConfigurationInfo copy = Entry(node), entry = m_ProjectConfigurationInfo.Find(copy.Name);
				if (entry == null)
				{
					entry = new ProjectConfigurationInfo(m_ProjectConfigurationInfo) { Name = copy.Name };
					m_ProjectConfigurationInfo.Models.Add(entry);
				}

				entry.Visible = copy.Visible;
				entry.Active = copy.Active;
				entry.LayerStatesType = copy.LayerStatesType;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			contextMenu = new ContextMenuEx();
			components.Add(contextMenu);
			contextMenu.Items.Add("Hide All", null, HideAllMenuItem_Click);
			contextMenu.Items.Add("Show All", null, ShowAllMenuItem_Click);
			contextMenu.Items.Add("Show/Hide", null, ChangeVisibleMenuItem_Click);
			contextMenu.Items.Add("Make Current", null, MakeCurrentMenuItem_Click);
			NodeClick += ProjectConfigurationTreeView_AfterSelect;
		}
	}

	/// <summary>The node of a model's layer states in a configuration tree.</summary>
	internal class LayerStatesComboBoxTreeNode : PropertyNode
	{
		public LayerStatesComboBoxTreeNode(ProjectConfigurationInfo projectConfigurationInfo)
			: base("layers", projectConfigurationInfo.Name)
		{
			ProjectConfigurationInfo = projectConfigurationInfo;
		}

		/// <summary>The copy of the model's entry whose layer states the node stands for.</summary>
		public ProjectConfigurationInfo ProjectConfigurationInfo { get; private set; }
	}
}
