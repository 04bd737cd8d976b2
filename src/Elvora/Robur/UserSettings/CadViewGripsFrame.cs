/*
 * A settings page for grip size and the four grip colours, working on a ViewSettings object handed
 * in by the caller. The constructor tags each colour box with a property name, and assigning
 * Settings passes each box to the base panel with the new object. OnInit loads the slider and
 * hooks up the preview, which repaints as the slider moves. OnCommit copies the slider and the
 * colours into the same object, the colours by reflection, and saves it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CadViewSettings;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Cad.View;

namespace Elvora.Robur.UserSettings
{
    internal class CadViewGripsFrame : UserSettingsPanel
    {
        public CadViewGripsFrame(ViewSettings settings)
        {
            this.InitializeComponent();
            // Each identifier must equal a property name on the settings type; StoreColor looks
            // the property up by this string.
            this.cNormal.Identifier = "GripColor";
            this.cSelected.Identifier = "SelectedGripColor";
            this.cHighlighted.Identifier = "HighlightedGripColor";
            this.cBorder.Identifier = "GripBorderColor";
            this.Settings = settings;
        }

        public ViewSettings Settings
        {
            get
            {
                return this.m_Settings;
            }
            set
            {
                this.m_Settings = value;
                base.UpdateColor(this.m_Settings, this.cNormal);
                base.UpdateColor(this.m_Settings, this.cSelected);
                base.UpdateColor(this.m_Settings, this.cHighlighted);
                base.UpdateColor(this.m_Settings, this.cBorder);
            }
        }

        protected internal override void OnInit(EventArgs e)
        {
            // The slider is limited to 1 to 4, so a stored GripSize outside that range makes the
            // TrackBar throw here.
            this.trackGripSize.Value = this.m_Settings.GripSize;
            this.pGripsSize.Paint += this.pGripsSize_Paint;
            this.trackGripSize.Scroll += this.trackGripSize_Scroll;
        }

        protected internal override bool OnCommit(CommitEventArgs e)
        {
            this.m_Settings.GripSize = this.trackGripSize.Value;
            this.StoreColor(this.cNormal);
            this.StoreColor(this.cSelected);
            this.StoreColor(this.cHighlighted);
            this.StoreColor(this.cBorder);
            // Save runs only after all four colours are stored. If an identifier names no
            // property, StoreColor throws first and nothing is saved.
            this.m_Settings.Save();
            return true;
        }

        private void trackGripSize_Scroll(object sender, EventArgs e)
        {
            // Refresh invalidates and repaints at once, so the preview grip follows the slider
            // while it is dragged.
            this.pGripsSize.Refresh();
        }

        private void pGripsSize_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(this.pGripsSize.BackColor);
            CadGripsPoint cadGripsPoint = new CadGripsPoint();
            // The grip is drawn at a fixed point, 32 pixels right of and below the panel's top
            // left corner.
            cadGripsPoint.Location = new Point(32, 32);
            // The preview draws with the drawing views' settings, not m_Settings, so colour choices
            // made on this page and not yet saved may not show; the size is the slider's.
            Elvora.Cad.View.CadViewSettings viewSettings = CadView.GetViewSettings();
            viewSettings.GripSize = this.trackGripSize.Value;
            using (GripDrawing gripDrawing = new GripDrawing(viewSettings))
            {
                gripDrawing.DrawGrip(cadGripsPoint, e.Graphics);
            }
        }

        private void StoreColor(CadColorComboBox cadColorComboBox)
        {
            // The lookup is by public property name on the runtime type of m_Settings. The
            // property's type must accept the box's SelectedCadColor, or SetValue throws.
            PropertyInfo property = this.m_Settings.GetType().GetProperty(cadColorComboBox.Identifier);
            // Colours are written into the settings object only on commit, so a cancelled
            // dialog keeps none of them.
            property.SetValue(this.m_Settings, cadColorComboBox.SelectedCadColor, null);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CadViewGripsFrame));
            this.groupBox5 = new GroupBox();
            this.cBorder = new CadColorComboBox();
            this.cHighlighted = new CadColorComboBox();
            this.cSelected = new CadColorComboBox();
            this.cNormal = new CadColorComboBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.pGripsSize = new Panel();
            this.trackGripSize = new TrackBar();
            this.groupBox5.SuspendLayout();
            this.trackGripSize.BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Controls.Add(this.cBorder);
            this.groupBox5.Controls.Add(this.cHighlighted);
            this.groupBox5.Controls.Add(this.cSelected);
            this.groupBox5.Controls.Add(this.cNormal);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.pGripsSize);
            this.groupBox5.Controls.Add(this.trackGripSize);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            resources.ApplyResources(this.cBorder, "cBorder");
            this.cBorder.Name = "cBorder";
            this.cBorder.SelectedCadColor = null;
            resources.ApplyResources(this.cHighlighted, "cHighlighted");
            this.cHighlighted.Name = "cHighlighted";
            this.cHighlighted.SelectedCadColor = null;
            resources.ApplyResources(this.cSelected, "cSelected");
            this.cSelected.Name = "cSelected";
            this.cSelected.SelectedCadColor = null;
            resources.ApplyResources(this.cNormal, "cNormal");
            this.cNormal.Name = "cNormal";
            this.cNormal.SelectedCadColor = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.pGripsSize, "pGripsSize");
            this.pGripsSize.Name = "pGripsSize";
            resources.ApplyResources(this.trackGripSize, "trackGripSize");
            this.trackGripSize.LargeChange = 1;
            this.trackGripSize.Maximum = 4;
            this.trackGripSize.Minimum = 1;
            this.trackGripSize.Name = "trackGripSize";
            this.trackGripSize.Value = 1;
            resources.ApplyResources(this, "$this");
            base.Controls.Add(this.groupBox5);
            base.Name = "CadViewGripsFrame";
            this.groupBox5.ResumeLayout(false);
            this.trackGripSize.EndInit();
            base.ResumeLayout(false);
        }

        private ViewSettings m_Settings;

        private IContainer components;

        private GroupBox groupBox5;

        private Panel pGripsSize;

        private TrackBar trackGripSize;

        private Label label1;

        private Label label2;

        private Label label3;

        private Label label4;

        private CadColorComboBox cNormal;

        private CadColorComboBox cSelected;

        private CadColorComboBox cHighlighted;

        private CadColorComboBox cBorder;
    }
}
