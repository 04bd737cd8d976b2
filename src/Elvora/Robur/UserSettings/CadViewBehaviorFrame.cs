/*
 * Settings page that copies right-button options from a ViewSettings object into check boxes, a
 * duration text box and three radio-button groups when OnInit runs, and writes them back in
 * OnCommit. The two check-box handlers enable or disable the dependent controls. The Validating
 * handler keeps non-digit durations away from int.Parse. The page keeps the settings object it is
 * given and changes it in place, so a null object makes OnInit throw.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Elvora.ApplicationPlatform.UserSettings;

using Elvora.Cad.View;

namespace Elvora.Robur.UserSettings
{
    /// <summary>
    /// Settings page for right-mouse-button behaviour. It reads from and writes to the ViewSettings
    /// passed to its constructor.
    /// </summary>
    internal class CadViewBehaviorFrame : Elvora.ApplicationPlatform.UserSettings.UserSettingsPanel
    {

        /// <summary>
        /// Held by reference, since the property assignments in OnCommit change the caller's object
        /// directly.
        /// </summary>
        private global::CadViewSettings.ViewSettings m_Settings;

        /// <summary>
        /// Replacing the object after OnInit leaves the controls showing the old values until
        /// OnInit runs again. OnCommit writes into whichever object is current.
        /// </summary>
        public global::CadViewSettings.ViewSettings Settings
        {
            get { return m_Settings; }
            set { m_Settings = value; }
        }

        /// <summary>
        /// Необходимая для работы конструктора переменная.
        /// </summary>
        private global::System.ComponentModel.IContainer components;
        /// <summary>
        /// No handler is attached, so ticking it enables nothing else; it is only loaded and saved.
        /// </summary>
        private CheckBox cbUseDoubleClick;
        private CheckBox cbUseContextMenu;
        /// <summary>
        /// Controls whether lMenuClickDuration and tbMenuClickDuration are enabled.
        /// </summary>
        private CheckBox cbUseMenuClickDuration;
        /// <summary>
        /// The only group that is never disabled. It holds the check boxes that drive the other
        /// groups.
        /// </summary>
        private GroupBox gbRightButtonSettings;
        /// <summary>
        /// Holds the duration as text. MaxLength is 6, and Validating admits only ASCII digits.
        /// </summary>
        private TextBox tbMenuClickDuration;
        private Label lMenuClickDuration;
        private GroupBox gbUnselectMode;
        /// <summary>
        /// The sm, cm and usm buttons form three independent choices because each set sits in its
        /// own GroupBox. Only the command group has a third button, cmContextIfSupported.
        /// </summary>
        private RadioButton usmContext;
        private RadioButton usmEnter;
        private GroupBox gbSelectMode;
        private RadioButton smContext;
        private RadioButton smEnter;
        private GroupBox gbCommandMode;
        private RadioButton cmContext;
        private RadioButton cmEnter;
        private RadioButton cmContextIfSupported;

        /// <summary>
        /// InitializeComponent must run first, so that every control exists before OnInit reads
        /// Settings into them.
        /// </summary>
        public CadViewBehaviorFrame(global::CadViewSettings.ViewSettings settings) 
		{
            InitializeComponent();
            Settings = settings;
        }

        #region Event handlers

        protected internal override void OnInit(EventArgs e)
        {
            this.cbUseContextMenu.Checked = Settings.ContextMenuEnabled;
            this.cbUseMenuClickDuration.Checked = Settings.MenuClickDurationEnabled;
            this.cbUseDoubleClick.Checked = Settings.DoubleClickEnabled;
            // A negative stored value shows a minus sign, which the Validating handler rejects
            // once the box loses focus.
            this.tbMenuClickDuration.Text = Settings.MenuClickDuration.ToString();

            // The handlers are called directly because setting Checked to the value it already has
            // raises no CheckedChanged event. These calls make the enabled state of the groups
            // match the loaded values. The e argument is passed as null, and both handlers ignore
            // it.
            cbUseContextMenu_CheckedChanged(cbUseContextMenu, null);
            cbUseMenuClickDuration_CheckedChanged(cbUseMenuClickDuration, null);

            // A value that has no case here leaves every radio button in that group unchecked.
            // This group and the unselect group have no ContextMenuIfSupported option.
            switch (Settings.SelectBehavior)
            {
                // Checking one button clears the others in its GroupBox through AutoCheck. No
                // button is ever cleared here, so if OnInit runs again and the value has no case,
                // the earlier choice stays checked.
                case ContextMenuBehavior.Entered:
                    smEnter.Checked = true;
                    break;
                case ContextMenuBehavior.ContextMenu:
                    smContext.Checked = true;
                    break;
            }

            switch (Settings.RightClickBehavior)
            {
                case ContextMenuBehavior.Entered:
                    cmEnter.Checked = true;
                    break;
                case ContextMenuBehavior.ContextMenu:
                    cmContext.Checked = true;
                    break;
                case ContextMenuBehavior.ContextMenuIfSupported:
                    cmContextIfSupported.Checked = true;
                    break;
            }

            switch (Settings.UnselectBehavior)
            {
                case ContextMenuBehavior.Entered:
                    usmEnter.Checked = true;
                    break;
                case ContextMenuBehavior.ContextMenu:
                    usmContext.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Always returns true, so this page never blocks the commit, and it reads nothing from e.
        /// </summary>
        protected internal override bool OnCommit(CommitEventArgs e)
        {
            Settings.ContextMenuEnabled = this.cbUseContextMenu.Checked;
            Settings.MenuClickDurationEnabled = this.cbUseMenuClickDuration.Checked;
            Settings.DoubleClickEnabled = this.cbUseDoubleClick.Checked;
            // int.Parse throws on empty or non-digit text, so this relies on the Validating
            // handler having rejected such input. MaxLength 6 caps the text at 999999, which
            // always fits in an int.
            Settings.MenuClickDuration = int.Parse(this.tbMenuClickDuration.Text);

            // Defaults are written first. If no radio button in a group is checked, the setting
            // falls back to these values instead of keeping its previous one.
            Settings.SelectBehavior = ContextMenuBehavior.ContextMenu;
            // For example, if OnInit left both unselect buttons clear, UnselectBehavior is saved
            // as Entered.
            Settings.UnselectBehavior = ContextMenuBehavior.Entered;
            Settings.RightClickBehavior = ContextMenuBehavior.Entered;

            // Radio buttons in one GroupBox are mutually exclusive, so at most one of these
            // assignments applies.
            if (cmContext.Checked == true) Settings.RightClickBehavior = ContextMenuBehavior.ContextMenu;
            if (cmEnter.Checked == true) Settings.RightClickBehavior = ContextMenuBehavior.Entered;
            if (cmContextIfSupported.Checked == true) Settings.RightClickBehavior = ContextMenuBehavior.ContextMenuIfSupported;

            // A loaded UnselectBehavior of ContextMenuIfSupported checks no button in OnInit, so
            // it is saved back here as Entered.
            if (usmContext.Checked == true) Settings.UnselectBehavior = ContextMenuBehavior.ContextMenu;
            if (usmEnter.Checked == true) Settings.UnselectBehavior = ContextMenuBehavior.Entered;

            // In the same way, a loaded SelectBehavior of ContextMenuIfSupported is saved as
            // ContextMenu, the select default written above.
            if (smContext.Checked == true)  Settings.SelectBehavior = ContextMenuBehavior.ContextMenu;
            if (smEnter.Checked == true) Settings.SelectBehavior = ContextMenuBehavior.Entered;

            return true;
        }

        /// <summary>
        /// Disabling a GroupBox also disables the radio buttons inside it. Their Checked state is
        /// still read in OnCommit.
        /// </summary>
        private void cbUseContextMenu_CheckedChanged(object sender, EventArgs e)
        {
            // All three radio groups follow this one check box, while gbRightButtonSettings, which
            // contains it, stays enabled.
            this.gbCommandMode.Enabled = this.cbUseContextMenu.Checked;
            this.gbSelectMode.Enabled = this.cbUseContextMenu.Checked;
            this.gbUnselectMode.Enabled = this.cbUseContextMenu.Checked;
        }

        /// <summary>
        /// Enables the duration label and text box only while the duration check box is ticked.
        /// </summary>
        private void cbUseMenuClickDuration_CheckedChanged(object sender, EventArgs e)
        {
            // OnCommit still parses the box's text while the box is disabled.
            this.lMenuClickDuration.Enabled = this.cbUseMenuClickDuration.Checked;
            this.tbMenuClickDuration.Enabled = this.cbUseMenuClickDuration.Checked;
        }

        private void tbMenuClickDuration_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Accepts only a non-empty run of the digits 0 to 9, so signs, spaces, decimal points and
        /// other scripts' digits are rejected. Setting Cancel keeps the focus in the text box until
        /// the value is fixed.
        /// </summary>
        private void tbMenuClickDuration_Validating(object sender, CancelEventArgs e)
        {
            // For example, "250" and "000123" pass, and int.Parse later reads the second as 123,
            // while "", " 250", "-1" and "2.5" fail.
            if (String.IsNullOrEmpty(this.tbMenuClickDuration.Text) || !this.tbMenuClickDuration.Text.ToCharArray().All(
                c => c >= '0' && c <= '9'))
            {
                // The message text comes from StringResources and is shown before the focus is
                // held.
                MessageBox.Show(Resources.StringResources.MessageErrorClickDuration);
                e.Cancel = true;
                return;
            }
        }
        #endregion

        #region Дизайнер форм
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, and the null check covers disposal
            // before that has run.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the base class can release its own
            // resources in both cases.
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.cbUseDoubleClick = new CheckBox();
            this.cbUseContextMenu = new CheckBox();
            this.cbUseMenuClickDuration = new CheckBox();
            this.gbRightButtonSettings = new GroupBox();
            this.tbMenuClickDuration = new TextBox();
            this.lMenuClickDuration = new Label();
            this.gbUnselectMode = new GroupBox();
            this.usmContext = new RadioButton();
            this.usmEnter = new RadioButton();
            this.gbSelectMode = new GroupBox();
            this.smContext = new RadioButton();
            this.smEnter = new RadioButton();
            this.gbCommandMode = new GroupBox();
            this.cmContext = new RadioButton();
            this.cmEnter = new RadioButton();
            this.cmContextIfSupported = new RadioButton();

            // cbUseContextMenu
            // 
            this.cbUseContextMenu.AutoSize = true;
            this.cbUseContextMenu.Location = new System.Drawing.Point(7, 202);
            this.cbUseContextMenu.Name = "cbUseContextMenu";
            this.cbUseContextMenu.Size = new System.Drawing.Size(157, 17);
            this.cbUseContextMenu.TabIndex = 4;
            this.cbUseContextMenu.Text = Elvora.Robur.UserSettings.Resources.StringResources.CheckBoxUseContextMenu;
            this.cbUseContextMenu.UseVisualStyleBackColor = true;
            this.cbUseContextMenu.CheckedChanged += new EventHandler(this.cbUseContextMenu_CheckedChanged);
            // 
            // cbUseDoubleClick
            // 
            this.cbUseDoubleClick.AutoSize = true;
            this.cbUseDoubleClick.Location = new Point(7, 179);
            this.cbUseDoubleClick.Name = "cbUseDoubleClick";
            this.cbUseDoubleClick.Size = new Size(304, 17);
            this.cbUseDoubleClick.TabIndex = 5;
            this.cbUseDoubleClick.Text = Resources.StringResources.CheckBoxUseDoubleClick;
            this.cbUseDoubleClick.UseVisualStyleBackColor = true;

            // 
            // gbRightButtonSettings
            // 
            this.gbRightButtonSettings.Controls.Add(this.tbMenuClickDuration);
            this.gbRightButtonSettings.Controls.Add(this.lMenuClickDuration);
            this.gbRightButtonSettings.Controls.Add(this.cbUseMenuClickDuration);
            this.gbRightButtonSettings.Controls.Add(this.cbUseContextMenu);
            this.gbRightButtonSettings.Controls.Add(this.cbUseDoubleClick);
            this.gbRightButtonSettings.Location = new System.Drawing.Point(3, 0);
            this.gbRightButtonSettings.Name = "gbRightButtonSettings";
            this.gbRightButtonSettings.Size = new System.Drawing.Size(327, 250);
            this.gbRightButtonSettings.TabIndex = 1;
            this.gbRightButtonSettings.TabStop = false;
            this.gbRightButtonSettings.Text = Resources.StringResources.GroupBoxRMBoptions;
            // 
            // tbMenuClickDuration
            // 
            this.tbMenuClickDuration.Location = new System.Drawing.Point(7, 149);
            this.tbMenuClickDuration.MaxLength = 6;
            this.tbMenuClickDuration.Name = "tbMenuClickDuration";
            this.tbMenuClickDuration.Size = new Size(33, 20);
            this.tbMenuClickDuration.TabIndex = 7;
            this.tbMenuClickDuration.TextChanged += new EventHandler(this.tbMenuClickDuration_TextChanged);
            this.tbMenuClickDuration.Validating += new CancelEventHandler(this.tbMenuClickDuration_Validating);
            // 
            // lMenuClickDuration
            // 
            this.lMenuClickDuration.AutoSize = true;
            this.lMenuClickDuration.Location = new Point(36, 151);
            this.lMenuClickDuration.Name = "lMenuClickDuration";
            this.lMenuClickDuration.Size = new Size(289, 13);
            this.lMenuClickDuration.TabIndex = 6;
            this.lMenuClickDuration.Text = Resources.StringResources.LabelRbClickDurationMs;
            // 
            // cbUseMenuClickDuration
            // 
            this.cbUseMenuClickDuration.AutoSize = true;
            this.cbUseMenuClickDuration.Location = new Point(7, 122);
            this.cbUseMenuClickDuration.Name = "cbUseMenuClickDuration";
            this.cbUseMenuClickDuration.Size = new Size(162, 17);
            this.cbUseMenuClickDuration.TabIndex = 6;
            this.cbUseMenuClickDuration.Text = Resources.StringResources.CheckBoxRbClickDuration;
            this.cbUseMenuClickDuration.UseVisualStyleBackColor = true;
            this.cbUseMenuClickDuration.CheckedChanged += new EventHandler(this.cbUseMenuClickDuration_CheckedChanged);

            // 
            // gbSelectMode
            // 
            this.gbSelectMode.Controls.Add(this.smContext);
            this.gbSelectMode.Controls.Add(this.smEnter);
            this.gbSelectMode.Location = new System.Drawing.Point(345, -1);
            this.gbSelectMode.Name = "gbSelectMode";
            this.gbSelectMode.Size = new System.Drawing.Size(337, 76);
            this.gbSelectMode.TabIndex = 3;
            this.gbSelectMode.TabStop = false;
            this.gbSelectMode.Text = Resources.StringResources.GroupBoxRMBselectionMode;
            // 
            // smContext
            // 
            this.smContext.AutoSize = true;
            this.smContext.Location = new System.Drawing.Point(7, 42);
            this.smContext.Name = "smContext";
            this.smContext.Size = new System.Drawing.Size(117, 17);
            this.smContext.TabIndex = 6;
            this.smContext.TabStop = true;
            this.smContext.Text = Resources.StringResources.RadioButtonUseContextMenuForRMB;
            this.smContext.UseVisualStyleBackColor = true;
            // 
            // smEnter
            // 
            this.smEnter.AutoSize = true;
            this.smEnter.Location = new System.Drawing.Point(7, 19);
            this.smEnter.Name = "smEnter";
            this.smEnter.Size = new System.Drawing.Size(108, 17);
            this.smEnter.TabIndex = 5;
            this.smEnter.TabStop = true;
            this.smEnter.Text = Resources.StringResources.RadioButtonTreatRMBasEnter;
            this.smEnter.UseVisualStyleBackColor = true;
            // 
            // gbUnselectMode
            // 
            this.gbUnselectMode.Controls.Add(this.usmContext);
            this.gbUnselectMode.Controls.Add(this.usmEnter);
            this.gbUnselectMode.Location = new System.Drawing.Point(345, 166);
            this.gbUnselectMode.Name = "gbUnselectMode";
            this.gbUnselectMode.Size = new System.Drawing.Size(337, 69);
            this.gbUnselectMode.TabIndex = 3;
            this.gbUnselectMode.TabStop = false;
            this.gbUnselectMode.Text = Resources.StringResources.GroupBoxRMButselectionCancel;
            // 
            // usmContext
            // 
            this.usmContext.AutoSize = true;
            this.usmContext.Location = new System.Drawing.Point(7, 42);
            this.usmContext.Name = "usmContext";
            this.usmContext.Size = new System.Drawing.Size(117, 17);
            this.usmContext.TabIndex = 6;
            this.usmContext.TabStop = true;
            this.usmContext.Text = Resources.StringResources.RadioButtonUseContextMenuForRMB;
            this.usmContext.UseVisualStyleBackColor = true;
            // 
            // usmEnter
            // 
            this.usmEnter.AutoSize = true;
            this.usmEnter.Location = new System.Drawing.Point(7, 19);
            this.usmEnter.Name = "usmEnter";
            this.usmEnter.Size = new System.Drawing.Size(108, 17);
            this.usmEnter.TabIndex = 5;
            this.usmEnter.TabStop = true;
            this.usmEnter.Text = Resources.StringResources.RadioButtonTreatRMBasEnter;
            this.usmEnter.UseVisualStyleBackColor = true;

            // 
            // gbCommandMode
            // 
            this.gbCommandMode.Controls.Add(this.cmContextIfSupported);
            this.gbCommandMode.Controls.Add(this.cmContext);
            this.gbCommandMode.Controls.Add(this.cmEnter);
            this.gbCommandMode.Location = new System.Drawing.Point(345, 74);
            this.gbCommandMode.Name = "gbCommandMode";
            this.gbCommandMode.Size = new System.Drawing.Size(337, 92);
            this.gbCommandMode.TabIndex = 3;
            this.gbCommandMode.TabStop = false;
            this.gbCommandMode.Text = Resources.StringResources.GroupBoxRMBinCommandMode;
            // 
            // cmContext
            // 
            this.cmContext.AutoSize = true;
            this.cmContext.Location = new System.Drawing.Point(7, 42);
            this.cmContext.Name = "cmContext";
            this.cmContext.Size = new System.Drawing.Size(117, 17);
            this.cmContext.TabIndex = 5;
            this.cmContext.TabStop = true;
            this.cmContext.Text = Resources.StringResources.RadioButtonUseContextMenuForRMB;
            this.cmContext.UseVisualStyleBackColor = true;
            // 
            // cmEnter
            // 
            this.cmEnter.AutoSize = true;
            this.cmEnter.Location = new System.Drawing.Point(7, 19);
            this.cmEnter.Name = "cmEnter";
            this.cmEnter.Size = new System.Drawing.Size(108, 17);
            this.cmEnter.TabIndex = 4;
            this.cmEnter.TabStop = true;
            this.cmEnter.Text = Resources.StringResources.RadioButtonTreatRMBasEnter;
            this.cmEnter.UseVisualStyleBackColor = true;
            // 
            // cmContextIfSupported
            // 
            this.cmContextIfSupported.AutoSize = true;
            this.cmContextIfSupported.Location = new Point(7, 65);
            this.cmContextIfSupported.Name = "cmContextIfSupported";
            this.cmContextIfSupported.Size = new Size(255, 17);
            this.cmContextIfSupported.TabIndex = 6;
            this.cmContextIfSupported.TabStop = true;
            this.cmContextIfSupported.Text = Resources.StringResources.RadioUseKontextMenuForRMB;
            this.cmContextIfSupported.UseVisualStyleBackColor = true;
            // 
            // CadViewBehaviorFrame
            // 
            this.Size = new System.Drawing.Size(700, 250);
            this.Controls.Add(this.gbRightButtonSettings);
            this.Controls.Add(this.gbSelectMode);
            this.Controls.Add(this.gbCommandMode);
            this.Controls.Add(this.gbUnselectMode);
        }

        #endregion

        #endregion
    }
}
