namespace DisplaySettings
{
    partial class DisplaySettingsPanel
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxDisplay = new System.Windows.Forms.GroupBox();
            this.cbFillColor = new Elvora.Cad.View.CadColorComboBox();
            this.groupBoxPattern = new System.Windows.Forms.GroupBox();
            this.lblPatternExample = new System.Windows.Forms.Label();
            this.rbCrossHatch = new System.Windows.Forms.RadioButton();
            this.rbWithPattern = new System.Windows.Forms.RadioButton();
            this.rbNoPattern = new System.Windows.Forms.RadioButton();
            this.groupBoxScale = new System.Windows.Forms.GroupBox();
            this.cbPatternColor = new Elvora.Cad.View.CadColorComboBox();
            this.lblPatternColor = new System.Windows.Forms.Label();
            this.lblScale = new System.Windows.Forms.Label();
            this.tbCustomScale = new System.Windows.Forms.TextBox();
            this.lblScaleFactor = new System.Windows.Forms.Label();
            this.tbScaleFactor = new System.Windows.Forms.TextBox();
            this.lblSelect = new System.Windows.Forms.Label();
            this.cbScaleFactors = new System.Windows.Forms.ComboBox();
            this.chkAutoAdjustScale = new System.Windows.Forms.CheckBox();
            this.chkProportional = new System.Windows.Forms.CheckBox();
            this.rbModelsAsLines = new System.Windows.Forms.RadioButton();
            this.rbModelsAsFills = new System.Windows.Forms.RadioButton();
            this.groupBoxDisplay.SuspendLayout();
            this.groupBoxPattern.SuspendLayout();
            this.groupBoxScale.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxDisplay
            // 
            this.groupBoxDisplay.Controls.Add(this.cbFillColor);
            this.groupBoxDisplay.Controls.Add(this.groupBoxPattern);
            this.groupBoxDisplay.Controls.Add(this.groupBoxScale);
            this.groupBoxDisplay.Controls.Add(this.rbModelsAsLines);
            this.groupBoxDisplay.Controls.Add(this.rbModelsAsFills);
            this.groupBoxDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxDisplay.Location = new System.Drawing.Point(0, 0);
            this.groupBoxDisplay.Name = "groupBoxDisplay";
            this.groupBoxDisplay.Size = new System.Drawing.Size(454, 394);
            this.groupBoxDisplay.TabIndex = 0;
            this.groupBoxDisplay.TabStop = false;
            this.groupBoxDisplay.Text = "bggroupbox5";
            // 
            // cbFillColor
            // 
            this.cbFillColor.FormattingEnabled = true;
            this.cbFillColor.Location = new System.Drawing.Point(140, 164);
            this.cbFillColor.Name = "cbFillColor";
            this.cbFillColor.Size = new System.Drawing.Size(150, 21);
            this.cbFillColor.TabIndex = 3;
            this.cbFillColor.ColorChanged += new System.EventHandler(this.cbFillColor_ColorChanged);
            // 
            // groupBoxPattern
            // 
            this.groupBoxPattern.Controls.Add(this.cbPatternColor);
            this.groupBoxPattern.Controls.Add(this.lblPatternColor);
            this.groupBoxPattern.Controls.Add(this.lblPatternExample);
            this.groupBoxPattern.Controls.Add(this.rbCrossHatch);
            this.groupBoxPattern.Controls.Add(this.rbWithPattern);
            this.groupBoxPattern.Controls.Add(this.rbNoPattern);
            this.groupBoxPattern.Location = new System.Drawing.Point(6, 192);
            this.groupBoxPattern.Name = "groupBoxPattern";
            this.groupBoxPattern.Size = new System.Drawing.Size(440, 175);
            this.groupBoxPattern.TabIndex = 2;
            this.groupBoxPattern.TabStop = false;
            this.groupBoxPattern.Text = "bggroupbox3";
            // 
            // lblPatternExample
            // 
            this.lblPatternExample.AutoSize = true;
            this.lblPatternExample.Location = new System.Drawing.Point(15, 27);
            this.lblPatternExample.Name = "lblPatternExample";
            this.lblPatternExample.Size = new System.Drawing.Size(119, 13);
            this.lblPatternExample.TabIndex = 3;
            this.lblPatternExample.Text = "bglabel_PatternExample";
            // 
            // rbCrossHatch
            // 
            this.rbCrossHatch.AutoSize = true;
            this.rbCrossHatch.Checked = true;
            this.rbCrossHatch.Location = new System.Drawing.Point(18, 101);
            this.rbCrossHatch.Name = "rbCrossHatch";
            this.rbCrossHatch.Size = new System.Drawing.Size(102, 17);
            this.rbCrossHatch.TabIndex = 2;
            this.rbCrossHatch.TabStop = true;
            this.rbCrossHatch.Text = "bgprCrossHatch";
            this.rbCrossHatch.UseVisualStyleBackColor = true;
            // 
            // rbWithPattern
            // 
            this.rbWithPattern.AutoSize = true;
            this.rbWithPattern.Location = new System.Drawing.Point(18, 75);
            this.rbWithPattern.Name = "rbWithPattern";
            this.rbWithPattern.Size = new System.Drawing.Size(95, 17);
            this.rbWithPattern.TabIndex = 1;
            this.rbWithPattern.Text = "bgwithPattern";
            this.rbWithPattern.UseVisualStyleBackColor = true;
            // 
            // rbNoPattern
            // 
            this.rbNoPattern.AutoSize = true;
            this.rbNoPattern.Location = new System.Drawing.Point(18, 49);
            this.rbNoPattern.Name = "rbNoPattern";
            this.rbNoPattern.Size = new System.Drawing.Size(73, 17);
            this.rbNoPattern.TabIndex = 0;
            this.rbNoPattern.Text = "bgnoPattern";
            this.rbNoPattern.UseVisualStyleBackColor = true;
            // 
            // groupBoxScale
            // 
            this.groupBoxScale.Controls.Add(this.lblScale);
            this.groupBoxScale.Controls.Add(this.tbCustomScale);
            this.groupBoxScale.Controls.Add(this.lblScaleFactor);
            this.groupBoxScale.Controls.Add(this.tbScaleFactor);
            this.groupBoxScale.Controls.Add(this.lblSelect);
            this.groupBoxScale.Controls.Add(this.cbScaleFactors);
            this.groupBoxScale.Controls.Add(this.chkAutoAdjustScale);
            this.groupBoxScale.Controls.Add(this.chkProportional);
            this.groupBoxScale.Location = new System.Drawing.Point(6, 43);
            this.groupBoxScale.Name = "groupBoxScale";
            this.groupBoxScale.Size = new System.Drawing.Size(440, 115);
            this.groupBoxScale.TabIndex = 1;
            this.groupBoxScale.TabStop = false;
            this.groupBoxScale.Text = "bggroupbox2";
            // 
            // cbPatternColor
            // 
            this.cbPatternColor.FormattingEnabled = true;
            this.cbPatternColor.Location = new System.Drawing.Point(140, 136);
            this.cbPatternColor.Name = "cbPatternColor";
            this.cbPatternColor.Size = new System.Drawing.Size(135, 21);
            this.cbPatternColor.TabIndex = 9;
            this.cbPatternColor.ColorChanged += new System.EventHandler(this.cbPatternColor_ColorChanged);
            // 
            // lblPatternColor
            // 
            this.lblPatternColor.AutoSize = true;
            this.lblPatternColor.Location = new System.Drawing.Point(15, 140);
            this.lblPatternColor.Margin = new System.Windows.Forms.Padding(3);
            this.lblPatternColor.Name = "lblPatternColor";
            this.lblPatternColor.Size = new System.Drawing.Size(104, 13);
            this.lblPatternColor.TabIndex = 8;
            this.lblPatternColor.Text = "bg_PatternColorLabel";
            // 
            // lblScale
            // 
            this.lblScale.AutoSize = true;
            this.lblScale.Location = new System.Drawing.Point(18, 17);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(69, 13);
            this.lblScale.TabIndex = 0;
            this.lblScale.Text = "bglabel_Scale";
            // 
            // tbCustomScale
            // 
            this.tbCustomScale.Location = new System.Drawing.Point(140, 40);
            this.tbCustomScale.Name = "tbCustomScale";
            this.tbCustomScale.Size = new System.Drawing.Size(134, 20);
            this.tbCustomScale.TabIndex = 2;
            // 
            // lblScaleFactor
            // 
            this.lblScaleFactor.AutoSize = true;
            this.lblScaleFactor.Location = new System.Drawing.Point(18, 43);
            this.lblScaleFactor.Name = "lblScaleFactor";
            this.lblScaleFactor.Size = new System.Drawing.Size(99, 13);
            this.lblScaleFactor.TabIndex = 1;
            this.lblScaleFactor.Text = "bglabel_ScaleFactor";
            // 
            // tbScaleFactor
            // 
            this.tbScaleFactor.Location = new System.Drawing.Point(140, 14);
            this.tbScaleFactor.Name = "tbScaleFactor";
            this.tbScaleFactor.Size = new System.Drawing.Size(58, 20);
            this.tbScaleFactor.TabIndex = 4;
            // 
            // lblSelect
            // 
            this.lblSelect.AutoSize = true;
            this.lblSelect.Location = new System.Drawing.Point(210, 17);
            this.lblSelect.Name = "lblSelect";
            this.lblSelect.Size = new System.Drawing.Size(73, 13);
            this.lblSelect.TabIndex = 3;
            this.lblSelect.Text = "bglabel_Select";
            // 
            // cbScaleFactors
            // 
            this.cbScaleFactors.FormattingEnabled = true;
            this.cbScaleFactors.Items.AddRange(new object[] { "1", "2", "5", "10", "20", "50", "100" });
            this.cbScaleFactors.Location = new System.Drawing.Point(300, 13);
            this.cbScaleFactors.Name = "cbScaleFactors";
            this.cbScaleFactors.Size = new System.Drawing.Size(52, 21);
            this.cbScaleFactors.TabIndex = 5;
            this.cbScaleFactors.Validating += new System.ComponentModel.CancelEventHandler(this.cbScaleFactors_Validating);
            // 
            // chkAutoAdjustScale
            // 
            this.chkAutoAdjustScale.AutoSize = true;
            this.chkAutoAdjustScale.Location = new System.Drawing.Point(21, 67);
            this.chkAutoAdjustScale.Name = "chkAutoAdjustScale";
            this.chkAutoAdjustScale.Size = new System.Drawing.Size(110, 17);
            this.chkAutoAdjustScale.TabIndex = 6;
            this.chkAutoAdjustScale.Text = "bgAutoAdjustScale";
            this.chkAutoAdjustScale.UseVisualStyleBackColor = true;
            this.chkAutoAdjustScale.Validating += new System.ComponentModel.CancelEventHandler(this.chkAutoAdjustScale_Validating);
            // 
            // chkProportional
            // 
            this.chkProportional.AutoSize = true;
            this.chkProportional.Location = new System.Drawing.Point(21, 90);
            this.chkProportional.Name = "chkProportional";
            this.chkProportional.Size = new System.Drawing.Size(101, 17);
            this.chkProportional.TabIndex = 7;
            this.chkProportional.Text = "bgProportionalTo";
            this.chkProportional.UseVisualStyleBackColor = true;
            // 
            // rbModelsAsLines
            // 
            this.rbModelsAsLines.AutoSize = true;
            this.rbModelsAsLines.Checked = true;
            this.rbModelsAsLines.Location = new System.Drawing.Point(17, 20);
            this.rbModelsAsLines.Name = "rbModelsAsLines";
            this.rbModelsAsLines.Size = new System.Drawing.Size(111, 17);
            this.rbModelsAsLines.TabIndex = 0;
            this.rbModelsAsLines.TabStop = true;
            this.rbModelsAsLines.Text = "bgModelsAsLines";
            this.rbModelsAsLines.UseVisualStyleBackColor = true;
            // 
            // rbModelsAsFills
            // 
            this.rbModelsAsFills.AutoSize = true;
            this.rbModelsAsFills.Location = new System.Drawing.Point(17, 166);
            this.rbModelsAsFills.Name = "rbModelsAsFills";
            this.rbModelsAsFills.Size = new System.Drawing.Size(101, 17);
            this.rbModelsAsFills.TabIndex = 1;
            this.rbModelsAsFills.Text = "bgModelsAsFills";
            this.rbModelsAsFills.UseVisualStyleBackColor = true;
            // 
            // DisplaySettingsPanel
            // 
            this.Controls.Add(this.groupBoxDisplay);
            this.Name = "DisplaySettingsPanel";
            this.Size = new System.Drawing.Size(454, 394);
            this.groupBoxDisplay.ResumeLayout(false);
            this.groupBoxDisplay.PerformLayout();
            this.groupBoxPattern.ResumeLayout(false);
            this.groupBoxPattern.PerformLayout();
            this.groupBoxScale.ResumeLayout(false);
            this.groupBoxScale.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
