/*
 * Edits a ProjectConfigurationInfo with a description box on top, a tree of the configuration on
 * the left and a property grid on the right. When the selected tree node is a
 * LayerStatesComboBoxTreeNode the grid shows its LayerStates, and otherwise the whole
 * configuration. RefreshPropertyGrid picks between them at open and each time the tree raises
 * SelectedNodeInvalidated. On OK, Execute copies the description back and has the tree write its
 * state into the configuration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PropertyEvents;
using Elvora.ApplicationPlatform.UserSettings.ProjectConfigurationSettings;
using Elvora.Controls.ObjectInspection.PropertyGrid;

namespace Elvora.Robur.Controls
{
    [Obsolete]
    internal class ModifyProjectConfigurationDlg : Elvora.Controls.Dialogs.StoredDlg
    {
        ProjectConfigurationInfo m_ProjectConfigurationInfo;
        IContainer components = null;
        Label lDescription;
        TextBox tbDescription;
        Panel panel;
        Splitter splitter;
        ProjectConfigurationTreeView projectConfigurationTreeView;
        Elvora.Controls.ObjectInspection.PropertyGrid.PropertyGrid propertyGrid;

        public ModifyProjectConfigurationDlg() : base()
        {
            InitializeComponent();
            projectConfigurationTreeView.SelectedNodeInvalidated += ProjectConfigurationTreeView_SelectedNodeInvalidated;
            // Keeps the field non-null until Execute puts the caller's object in its place.
            m_ProjectConfigurationInfo = new ProjectConfigurationInfo(null);
        }

        void ProjectConfigurationTreeView_SelectedNodeInvalidated(object sender, PropertyNodeEventArgs e)
        {
            RefreshPropertyGrid();
        }

        /// <summary>
        /// Returns false on cancel, in which case neither the description nor the tree state is
        /// copied back. The argument is dereferenced at once, so it must not be null.
        /// </summary>
        public static bool Execute(ProjectConfigurationInfo projectConfigurationInfo)
        {
            using (var dlg = new ModifyProjectConfigurationDlg())
            {
                dlg.m_ProjectConfigurationInfo = projectConfigurationInfo;
                dlg.tbDescription.Text = projectConfigurationInfo.Description;
                dlg.projectConfigurationTreeView.ProjectConfigurationInfo = projectConfigurationInfo;
                // Runs after the tree has its configuration, so the first view matches the tree.
                dlg.RefreshPropertyGrid();

                if (DialogResult.OK != dlg.ShowDialog())
                    return false;

                projectConfigurationInfo.Description = dlg.tbDescription.Text;
                dlg.projectConfigurationTreeView.UpdateProjectConfigurationInfo();
                return true;
            }
        }

        ProjectConfigurationInfo.LayerStates SelectedLayerStates
        {
            get
            {
                var selected = projectConfigurationTreeView.SelectedNode as LayerStatesComboBoxTreeNode;
                // Null when no node is selected or the node is of another kind.
                return selected != null ? selected.ProjectConfigurationInfo.LayerStatesType : null;
            }
        }

        private void RefreshPropertyGrid()
        {
            if (SelectedLayerStates != null)
                propertyGrid.InspectionObjects = SelectedLayerStates;
            else
                propertyGrid.InspectionObjects = m_ProjectConfigurationInfo;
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitter = new System.Windows.Forms.Splitter();
            this.panel = new System.Windows.Forms.Panel();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.lDescription = new System.Windows.Forms.Label();
            this.projectConfigurationTreeView = new Elvora.Robur.Controls.ProjectConfigurationTreeView();
            this.propertyGrid = new Elvora.Controls.ObjectInspection.PropertyGrid.PropertyGrid();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Left;
            this.splitter.Location = new System.Drawing.Point(326, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(2, 388);
            this.splitter.TabIndex = 1;
            this.splitter.TabStop = false;
            // 
            // panel
            // 
            this.panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel.Controls.Add(this.tbDescription);
            this.panel.Controls.Add(this.lDescription);
            this.panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(700, 50);
            this.panel.TabIndex = 0;
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(20, 20);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(306, 20);
            this.tbDescription.TabIndex = 1;
            // 
            // lDescription
            // 
            this.lDescription.AutoSize = true;
            this.lDescription.Location = new System.Drawing.Point(20, 4);
            this.lDescription.Name = "lDescription";
            this.lDescription.Size = new System.Drawing.Size(136, 13);
            this.lDescription.TabIndex = 0;
            this.lDescription.Text = "Project Configuration Preset";
            // 
            // projectConfigurationTreeView
            // 
            this.projectConfigurationTreeView.Dock = System.Windows.Forms.DockStyle.Left;
            this.projectConfigurationTreeView.Location = new System.Drawing.Point(0, 50);
            this.projectConfigurationTreeView.Name = "projectConfigurationTreeView";
            this.projectConfigurationTreeView.ProjectConfigurationInfo = null;
            this.projectConfigurationTreeView.Size = new System.Drawing.Size(326, 388);
            this.projectConfigurationTreeView.TabIndex = 2;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.FileIO = null;
            this.propertyGrid.InspectionObjects = null;
            this.propertyGrid.Location = new System.Drawing.Point(328, 50);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.ObjectInspectionSettings.CheckBoxColumnWidth = 40;
            this.propertyGrid.ObjectInspectionSettings.DescriptionPanelHeight = 40;
            this.propertyGrid.ObjectInspectionSettings.EditBoxElementHeight = 20;
            this.propertyGrid.ObjectInspectionSettings.EditBoxMaxLength = 32767;
            this.propertyGrid.ObjectInspectionSettings.EditBoxWidth = 55;
            this.propertyGrid.ObjectInspectionSettings.EvenRowColor = System.Drawing.Color.White;
            this.propertyGrid.ObjectInspectionSettings.GridHorizontalGap = 20;
            this.propertyGrid.ObjectInspectionSettings.GridVerticalGap = 10;
            this.propertyGrid.ObjectInspectionSettings.GridXStart = 20;
            this.propertyGrid.ObjectInspectionSettings.GridYStart = 20;
            this.propertyGrid.ObjectInspectionSettings.HorizontalButtonBorder = 10;
            this.propertyGrid.ObjectInspectionSettings.InspectionElementHeight = 20;
            this.propertyGrid.ObjectInspectionSettings.NameValueProportion = 1;
            this.propertyGrid.ObjectInspectionSettings.ObjectHeaderFont = new System.Drawing.Font("Arial", 8F);
            this.propertyGrid.ObjectInspectionSettings.OddRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.propertyGrid.ObjectInspectionSettings.PropertyNameColumnWidth = 150;
            this.propertyGrid.ObjectInspectionSettings.ReadOnlyValueColumnWidth = 120;
            this.propertyGrid.ObjectInspectionSettings.ShowPropertyIndentHierarchy = false;
            this.propertyGrid.ObjectInspectionSettings.ValueColumnWidth = 120;
            this.propertyGrid.ObjectInspectionSettings.VerticalButtonBorder = 10;
            this.propertyGrid.ObjectInspectionSettings.VerticalScrollIncrement = 20F;
            this.propertyGrid.ShowProperties = true;
            this.propertyGrid.Size = new System.Drawing.Size(372, 388);
            this.propertyGrid.TabIndex = 2;
            this.propertyGrid.VisibilityLevel = ((Elvora.Controls.ObjectInspection.PropertyGrid.VisibilityLevel)((Elvora.Controls.ObjectInspection.PropertyGrid.VisibilityLevel.Read | Elvora.Controls.ObjectInspection.PropertyGrid.VisibilityLevel.Write)));
            // 
            // ModifyProjectConfigurationDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CheckPixelFormat = global::Elvora.Controls.Dialogs.PixelFormatOptions.UIElementStyle24bpp;
            this.ClientSize = new System.Drawing.Size(700, 438);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.projectConfigurationTreeView);
            this.Controls.Add(this.panel);
            this.Name = "ModifyProjectConfigurationDlg";
            this.Text = "Project Configuration";
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
