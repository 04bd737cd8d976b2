/*
 * Lets the user assign a layer name to each layer standard in a property grid. OnInit builds one
 * editable row per entry of LayerStandard.Standards, pre-filled from the settings, and binds the
 * rows to the grid. OnCommit ends any open cell edit and writes each row's layer name back, keyed
 * by the standard's description. Settings must be assigned before OnInit, and OnCommit relies on
 * the rows that OnInit built.
 */
using System;
using System.Collections.Generic;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Controls.ObjectInspection.PropertyGrid;
using Elvora.ComponentModel;
using System.ComponentModel;
using Elvora.Dwg.Smt;
using App.Theming.Labels;

namespace Elvora.Robur.UserSettings
{
    public class LayerStandardsPanel : UserSettingsPanel
    {
        /// <summary>
        /// Null until OnInit runs, so OnCommit called before OnInit would throw.
        /// </summary>
        private List<LayerStandardRow> m_LayerStandards;
        private System.ComponentModel.IContainer components;
        private Elvora.Controls.ObjectInspection.PropertyGrid.PropertyGrid pgLayers;
        private LayerStandardSettings m_Settings;

        public LayerStandardsPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set before OnInit.
        /// </summary>
        internal LayerStandardSettings Settings
        {
            get { return m_Settings; }
            set { m_Settings = value; }
        }

        /// <summary>
        /// Wraps one LayerStandard for the grid. Only Description and LayerName are shown, since
        /// the Browsable(false) members stay hidden. Description has no setter, so the layer name
        /// is the only editable column.
        /// </summary>
        class LayerStandardRow
        {
            LayerStandard m_Wrapped;
            string m_LayerDescription;
            string m_Layer;

            public LayerStandardRow(String layerName, LayerStandard wrapped)
            {
                m_Wrapped = wrapped;
                m_Layer = layerName;
                // The description is captured once here, while Key reads it from the wrapped
                // standard on each call.
                m_LayerDescription = wrapped.DescriptionStandard;
            }

            /// <summary>
            /// OnCommit uses this as the settings key. Two standards with the same description
            /// write to the same key, and the later row in the list wins.
            /// </summary>
            [Browsable(false)]
            public string Key
            {
                get { return m_Wrapped.DescriptionStandard; }
            }

            [Browsable(false)]
            public LayerStandard Standard
            {
                get { return m_Wrapped; }
            }

            [PaletteDisplayName("nLayerDescription"), DefaultWidth(250)]
            public String Description
            {
                get { return m_LayerDescription; }
            }

            [PaletteDisplayName("nLayer")]
            public String LayerName
            {
                get { return m_Layer; }
                // Edits only the row's copy of the layer name, which OnCommit writes to the
                // settings; the wrapped LayerStandard is not written.
                set { m_Layer = value; }
            }

            [Browsable(false)]
            public string Category
            {
                get { return m_Wrapped.field; }
            }
        }

        #region UserSettingsPanel

        /// <summary>
        /// One row per standard of the table, with the layer the settings hold for it.
        /// </summary>
        protected internal override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            m_LayerStandards = new List<LayerStandardRow>();
            foreach (LayerStandard standard in LayerStandard.Standards)
            {
                m_LayerStandards.Add(new LayerStandardRow(m_Settings.GetLayerName(standard), standard));
            }
            // The BindingList wraps the existing list rather than a copy, so grid edits land in
            // the same row objects that OnCommit iterates.
            pgLayers.DataSource = new BindingList<LayerStandardRow>(m_LayerStandards);
        }

        /// <summary>
        /// Writes each row's layer name to the settings, the edit in progress included.
        /// </summary>
        protected internal override bool OnCommit(CommitEventArgs e)
        {
            // Without EndEdit, a value still being typed in a cell would not yet be in its row and
            // would be lost.
            pgLayers.EndEdit();
            foreach (LayerStandardRow row in m_LayerStandards)
            {
                m_Settings.SetLayerName(row.Key, row.LayerName);
            }
            // Always true, so this page never blocks closing.
            return true;
        }

        #endregion

        /// <summary>
        /// Disposes the component container when one exists, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pgLayers = new Elvora.Controls.ObjectInspection.PropertyGrid.PropertyGrid();
            this.SuspendLayout();
            // 
            // pgLayers
            // 
            this.pgLayers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgLayers.Location = new System.Drawing.Point(0, 0);
            this.pgLayers.Name = "pgLayers";
            this.pgLayers.Size = new System.Drawing.Size(454, 394);
            this.pgLayers.TabIndex = 0;
            // 
            // LayerStandardsPanel
            // 
            this.Controls.Add(this.pgLayers);
            this.Name = "LayerStandardsPanel";
            this.ResumeLayout(false);
        }
    }
}
