/*
 * Shows one ApplicationSettings object on a settings page and writes the page back into it. OnInit
 * copies the model style, fill colour, hatch pattern, pattern colour, scale text and scale options
 * into the controls, and OnCommit reads the same controls back into the same object. The settings
 * object must therefore be set and non-null before OnInit runs. Two Validating handlers link the
 * scale controls: picking a listed factor fills the factor box, and leaving the auto-adjust box
 * enables or disables the scale-selection controls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Cad.View;
using AppSettingsState;

namespace DisplaySettings
{
    internal partial class DisplaySettingsPanel : UserSettingsPanel
    {
        private GroupBox groupBoxDisplay;
        private RadioButton rbModelsAsLines;
        private RadioButton rbModelsAsFills;
        private GroupBox groupBoxScale;
        private Label lblScale;
        private TextBox tbCustomScale;
        private Label lblScaleFactor;
        private TextBox tbScaleFactor;
        private Label lblSelect;
        private ComboBox cbScaleFactors;
        private CheckBox chkAutoAdjustScale;
        private CheckBox chkProportional;
        private CadColorComboBox cbPatternColor;
        private System.ComponentModel.IContainer components;
        private Label lblPatternColor;
        private GroupBox groupBoxPattern;
        private RadioButton rbNoPattern;
        private RadioButton rbWithPattern;
        private RadioButton rbCrossHatch;
        private Label lblPatternExample;
        private CadColorComboBox cbFillColor;
        /// <summary>
        /// The object that both OnInit and OnCommit work on. The constructor and SetSettings set
        /// it, and OnInit dereferences it without a check, so it must be non-null by then.
        /// </summary>
        private ApplicationSettings m_Settings;

        /// <summary>
        /// The settings object is held by reference and only swapped through SetSettings; this
        /// panel never copies it.
        /// </summary>
        public DisplaySettingsPanel(ApplicationSettings settings)
        {
            InitializeComponent();

            SetSettings(settings);
        }

        public ApplicationSettings GetSettings()
        {
            return m_Settings;
        }

        /// <summary>
        /// Replacing the object after OnInit leaves the controls showing the old values, and the
        /// next OnCommit writes those values into the new object.
        /// </summary>
        public void SetSettings(ApplicationSettings settings)
        {
            m_Settings = settings;
        }

        #region UserSettingsPanel

        protected internal override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // The two flags are complements, so exactly one model radio button ends up checked,
            // whatever the designer default was.
            this.rbModelsAsLines.Checked = !m_Settings.ModelsAsFills;
            this.rbModelsAsFills.Checked = m_Settings.ModelsAsFills;
            this.cbFillColor.SelectedCadColor = m_Settings.FillColor;
            // Each pattern button is compared with one enum value. If Pattern matches none of the
            // three, all three end up unchecked, and OnCommit then stores CrossHatch.
            this.rbNoPattern.Checked = m_Settings.Pattern == ApplicationSettings.HatchPattern.None;
            this.rbWithPattern.Checked = m_Settings.Pattern == ApplicationSettings.HatchPattern.WithPattern;
            this.rbCrossHatch.Checked = m_Settings.Pattern == ApplicationSettings.HatchPattern.CrossHatch;
            this.cbPatternColor.SelectedCadColor = m_Settings.PatternColor;
            // The scale values stay text both in the settings and in these boxes. Nothing is
            // parsed in this panel.
            this.tbScaleFactor.Text = m_Settings.ScaleFactor;
            this.tbCustomScale.Text = m_Settings.CustomScale;
            this.chkAutoAdjustScale.Checked = m_Settings.AutoAdjustScale;
            this.chkProportional.Checked = m_Settings.Proportional;
        }

        /// <summary>
        /// Always returns true, so this page never keeps the settings dialog from closing.
        /// </summary>
        protected internal override bool OnCommit(CommitEventArgs e)
        {
            base.OnCommit(e);

            m_Settings.ModelsAsFills = this.rbModelsAsFills.Checked;
            m_Settings.FillColor = this.cbFillColor.SelectedCadColor;
            // Falls through to CrossHatch when neither of the first two buttons is checked, which
            // includes the case where no button is checked at all.
            m_Settings.Pattern = this.rbNoPattern.Checked ? ApplicationSettings.HatchPattern.None
                : this.rbWithPattern.Checked ? ApplicationSettings.HatchPattern.WithPattern : ApplicationSettings.HatchPattern.CrossHatch;
            m_Settings.PatternColor = this.cbPatternColor.SelectedCadColor;
            m_Settings.ScaleFactor = this.tbScaleFactor.Text;
            m_Settings.CustomScale = this.tbCustomScale.Text;
            m_Settings.AutoAdjustScale = this.chkAutoAdjustScale.Checked;
            m_Settings.Proportional = this.chkProportional.Checked;

            return true;
        }

        #endregion
        private static Elvora.Cad.View.Panel3d FindPanel3d(System.Windows.Forms.Control parent)
        {
            Elvora.Cad.View.Panel3d panel;
            int i;

            for (i = 0; i < parent.Controls.Count; i++)
            {
                if (parent.Controls[i] is Elvora.Cad.View.Panel3d)
                {
                    panel = (Elvora.Cad.View.Panel3d)parent.Controls[i];

                    if (panel.LegendCanvas == false)
                    {
                        return panel;
                    }
                }

                if (parent.Controls[i] is System.Windows.Forms.PropertyGrid)
                {
                    continue;
                }

                panel = FindPanel3d(parent.Controls[i]);

                if (panel != null)
                {
                    return panel;
                }
            }

            return null;
        }

        /// <summary>
        /// A factor picked from the list becomes the scale factor.
        /// </summary>
        private void cbScaleFactors_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With nothing selected in the list, the factor box keeps its current text.
            if (this.cbScaleFactors.SelectedItem != null)
            {
                this.tbScaleFactor.Text = this.cbScaleFactors.SelectedItem.ToString();
            }
        }

        private void cbPatternColor_ColorChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Runs when focus leaves the check box. With auto-adjust on, the selection controls are
        /// enabled. With it off, they are enabled only when the factor text matches a list entry by
        /// ordinal string equality, e.g. "10" enables them but "10.0" or " 10" disables them.
        /// </summary>
        private void chkAutoAdjustScale_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool enabled;
            int i;

            if ((this.chkAutoAdjustScale.Checked) == true)
            {
                enabled = true;
            }
            else
            {
                enabled = false;

                for (i = 0; i < this.cbScaleFactors.Items.Count; i++)
                {
                    if (this.cbScaleFactors.Items[i].ToString() == (this.tbScaleFactor.Text))
                    {
                        enabled = true;
                        break;
                    }
                }
            }

            // One flag drives the list, its label, both scale labels and the custom scale box
            // together.
            this.cbScaleFactors.Enabled = enabled;
            this.lblSelect.Enabled = enabled;

            this.lblScale.Enabled = enabled;
            this.lblScaleFactor.Enabled = enabled;
            this.tbCustomScale.Enabled = enabled;
        }

        private void cbFillColor_ColorChanged(object sender, System.EventArgs e)
        {
        }
    }
}
