/*
 * A settings page for picking and the selection frame: layer pick mode, dynamic and shown frame,
 * frame fill, fill transparency and the two frame fill colours. It edits a ViewSettings object
 * from the caller, loading it into the controls in OnInit and writing every value back and saving
 * in OnCommit. The transparency appears both as a slider and as a text box, which keep each other
 * in step through their handlers. The slider's value is the one committed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CadViewSettings;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Cad.View;

namespace Elvora.Robur.UserSettings
{
    internal class CadViewSelectModeFrame : UserSettingsPanel
    {
        public CadViewSelectModeFrame(ViewSettings settings)
        {
            this.InitializeComponent();
            this.cContains.Identifier = "FrameContainsBackColor";
            this.cIntersect.Identifier = "FrameIntersectBackColor";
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
                base.UpdateColor(this.m_Settings, this.cContains);
                base.UpdateColor(this.m_Settings, this.cIntersect);
            }
        }

        protected internal override void OnInit(EventArgs e)
        {
            this.cbLayerPickMode.Checked = this.m_Settings.LayerPickMode;
            this.cbUseDynamicSearchFrame.Checked = this.m_Settings.DynamicFrame;
            this.cbUseSearchFrame.Checked = this.m_Settings.ShowFrame;
            this.cbFillFrame.Checked = this.m_Settings.FillFrame;
            // The slider is not set directly. The text change raises the text handler, which moves
            // the slider, so a stored value outside 0 to 255 leaves the slider at its previous
            // value.
            this.tbFillTransparent.Text = this.m_Settings.FillTransparency.ToString();
            this.trackFillTransparent.Scroll += this.trackFillTransparent_Scroll;
        }

        protected internal override bool OnCommit(CommitEventArgs e)
        {
            this.m_Settings.FillFrame = this.cbFillFrame.Checked;
            this.m_Settings.FillTransparency = this.trackFillTransparent.Value;
            this.m_Settings.LayerPickMode = this.cbLayerPickMode.Checked;
            this.m_Settings.DynamicFrame = this.cbUseDynamicSearchFrame.Checked;
            this.m_Settings.ShowFrame = this.cbUseSearchFrame.Checked;
            this.m_Settings.FrameContainsBackColor = this.cContains.SelectedCadColor;
            this.m_Settings.FrameIntersectBackColor = this.cIntersect.SelectedCadColor;
            this.m_Settings.Save();
            return true;
        }

        private void trackFillTransparent_Scroll(object sender, EventArgs e)
        {
            this.tbFillTransparent.Text = this.trackFillTransparent.Value.ToString();
        }

        private void tbFillTransparent_TextChanged(object sender, EventArgs e)
        {
            // An empty box moves the slider to 0. Text that is not a number, or lies outside the
            // slider range, changes nothing, so the slider keeps its last valid value: typing 300
            // digit by digit moves it to 3, then 30, and it stops there.
            if (!this.tbFillTransparent.Text.Equals(""))
            {
                int value;
                if (int.TryParse(this.tbFillTransparent.Text, out value) && value >= this.trackFillTransparent.Minimum && value <= this.trackFillTransparent.Maximum)
                {
                    this.trackFillTransparent.Value = value;
                }
                return;
            }
            this.trackFillTransparent.Value = 0;
        }

        private void tbFillTransparent_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // Focus cannot leave the box while it holds anything but an integer from 0 to 255.
                // Empty text fails here as well, even though the slider then reads 0.
                int value = int.Parse(this.tbFillTransparent.Text);
                if (value < 0 || value > 255)
                {
                    throw new Exception();
                }
            }
            catch
            {
                e.Cancel = true;
            }
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CadViewSelectModeFrame));
            this.cbLayerPickMode = new CheckBox();
            this.cbUseDynamicSearchFrame = new CheckBox();
            this.cbUseSearchFrame = new CheckBox();
            this.cContains = new CadColorComboBox();
            this.groupBox1 = new GroupBox();
            this.cIntersect = new CadColorComboBox();
            this.label2 = new Label();
            this.tbFillTransparent = new TextBox();
            this.label3 = new Label();
            this.cbFillFrame = new CheckBox();
            this.label1 = new Label();
            this.trackFillTransparent = new TrackBar();
            this.groupBox1.SuspendLayout();
            this.trackFillTransparent.BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.cbLayerPickMode, "cbLayerPickMode");
            this.cbLayerPickMode.Name = "cbLayerPickMode";
            this.cbLayerPickMode.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.cbUseDynamicSearchFrame, "cbUseDynamicSearchFrame");
            this.cbUseDynamicSearchFrame.Name = "cbUseDynamicSearchFrame";
            this.cbUseDynamicSearchFrame.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.cbUseSearchFrame, "cbUseSearchFrame");
            this.cbUseSearchFrame.Name = "cbUseSearchFrame";
            this.cbUseSearchFrame.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.cContains, "cContains");
            this.cContains.Name = "cContains";
            this.cContains.SelectedCadColor = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cIntersect);
            this.groupBox1.Controls.Add(this.cContains);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbFillTransparent);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cbFillFrame);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.trackFillTransparent);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            resources.ApplyResources(this.cIntersect, "cIntersect");
            this.cIntersect.Name = "cIntersect";
            this.cIntersect.SelectedCadColor = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this.tbFillTransparent, "tbFillTransparent");
            this.tbFillTransparent.Name = "tbFillTransparent";
            this.tbFillTransparent.TextChanged += this.tbFillTransparent_TextChanged;
            this.tbFillTransparent.Validating += this.tbFillTransparent_Validating;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            resources.ApplyResources(this.cbFillFrame, "cbFillFrame");
            this.cbFillFrame.Name = "cbFillFrame";
            this.cbFillFrame.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.trackFillTransparent, "trackFillTransparent");
            this.trackFillTransparent.LargeChange = 15;
            this.trackFillTransparent.Maximum = 255;
            this.trackFillTransparent.Name = "trackFillTransparent";
            this.trackFillTransparent.SmallChange = 15;
            this.trackFillTransparent.TickFrequency = 15;
            resources.ApplyResources(this, "$this");
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.cbUseSearchFrame);
            base.Controls.Add(this.cbUseDynamicSearchFrame);
            base.Controls.Add(this.cbLayerPickMode);
            base.Name = "CadViewSelectModeFrame";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.trackFillTransparent.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private IContainer components;

        private CheckBox cbLayerPickMode;

        private CheckBox cbUseDynamicSearchFrame;

        private CheckBox cbUseSearchFrame;

        private CadColorComboBox cContains;

        private GroupBox groupBox1;

        private Label label1;

        private CheckBox cbFillFrame;

        private TextBox tbFillTransparent;

        private CadColorComboBox cIntersect;

        private Label label2;

        private Label label3;

        private TrackBar trackFillTransparent;

        private ViewSettings m_Settings;
    }
}
