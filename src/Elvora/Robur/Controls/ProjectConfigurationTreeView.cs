namespace Elvora.Robur.Controls
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using aq;
	using PluginManagement;
	using ProjectTreeControls;
	using PropertyEvents;
	using PropertyModel;
	using Elvora.ApplicationPlatform.Core;
	using Elvora.ApplicationPlatform.UserSettings;
	using Elvora.ApplicationPlatform.UserSettings.ProjectConfigurationSettings;
	using Elvora.Controls;
	using Elvora.Controls.Common;
	using Elvora.FoundationClasses.Diesel;

	/// <summary>
	/// Obsolete carries no message and no error flag, so existing uses still compile and only raise
	/// a warning.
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

        public event NodeEventHandler SelectedNodeInvalidated;

		public ProjectConfigurationTreeView() 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private IProjectModel SelectedModel
		{
			get
			{
				return null;
			}
		}

		private void SetVisibility(PropertyNode node, bool visibility)
		{
		}

		private void SetSelectedModelActive()
		{
		}

        private void ProjectConfigurationTreeView_AfterSelect(object sender, PropertyNodeEventArgs e)
		{
		}

		/// <summary>
		/// These override the TreeControl mouse handlers. Base behaviour runs only if they call
		/// through to it.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
		}

		private void HideAllMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void ShowAllMenuItem_Click(object sender, EventArgs e)
		{
		}

		protected override void OnDoubleClick(EventArgs e)
		{
		}

		private void ChangeVisibleMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void MakeCurrentMenuItem_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The tree is built from the configuration info passed here. The fields above hold the
		/// state that later handlers work on.
		/// </summary>
		public void InitTree(ProjectConfigurationInfo projectConfigurationInfo)
		{
		}

		private void AddModel(IProjectModel model, bool visible, bool active)
		{
		}

		/// <summary>
		/// Visibility is passed apart from the flags, unlike the ProjectExplorer version. Two
		/// models with equal flags can therefore still be shown differently.
		/// </summary>
		private static Image[] GetStateIcons(int flags, bool visible)
		{
			return null;
		}

		protected override void Dispose(bool disposing)
		{
		}

		private void InitializeComponent()
		{
		}
	}
}
