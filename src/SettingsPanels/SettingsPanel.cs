using System;
using System.ComponentModel;
using System.Windows.Forms;
using Settings;
using Elvora.Robur.UserSettings;
using Elvora.Robur.Properties;
using Elvora.ApplicationPlatform.UserSettings;

namespace SettingsPanels
{
	internal class SettingsPanel : UserSettingsPanel
	{
        /// <summary>
        /// Works on the UserLayoutSettings object passed in, so changes committed here reach every
        /// holder of that same instance.
        /// </summary>
        public SettingsPanel(UserLayoutSettings settings)
		{
			// Set before InitializeComponent so the designer code starts from a null container.
			this.container = null;
			this.settings = settings;
			this.InitializeComponent();
		}

		/// <summary>
		/// A stored interval that is not in the list is added to it, so it shows as it is.
		/// </summary>
		protected internal override void OnInit(EventArgs e)
		{
			this.isMaximized.Checked = this.settings.IsAutoSave;
			if (!this.AVIsize.Items.Contains(this.settings.AutoSaveInterval))
			{
				this.AVIsize.Items.Add(this.settings.AutoSaveInterval);
			}
			this.AVIsize.SelectedItem = this.settings.AutoSaveInterval;
			this.colorTheme.SelectedItem = this.settings.ColorTheme;
        }

		protected internal override bool OnCommit(CommitEventArgs e)
		{
			this.settings.IsAutoSave = this.isMaximized.Checked;
			this.settings.AutoSaveInterval = (int)this.AVIsize.SelectedItem;
			this.settings.ColorTheme = (WindowsColorTheme)this.colorTheme.SelectedItem;
			return true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.container != null)
			{
				this.container.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.isMaximized = new global::System.Windows.Forms.CheckBox();
			this.label1 = new global::System.Windows.Forms.Label();
			this.AVIsize = new global::System.Windows.Forms.ComboBox();
			this.label2 = new global::System.Windows.Forms.Label();
			this.colorTheme = new global::System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			this.isMaximized.AutoSize = true;
			this.isMaximized.Location = new global::System.Drawing.Point(20, 20);
			this.isMaximized.Name = "isMaximized";
			this.isMaximized.TabIndex = 0;
			this.isMaximized.Text = Resources.sAutoSave;
			this.label1.AutoSize = true;
			this.label1.Location = new global::System.Drawing.Point(20, 53);
			this.label1.Name = "label1";
			this.label1.TabIndex = 1;
			this.label1.Text = "Auto save interval, s";
			this.AVIsize.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AVIsize.Items.AddRange(new object[] { 300, 600, 900, 1800, 3600 });
			this.AVIsize.Location = new global::System.Drawing.Point(160, 50);
			this.AVIsize.Name = "AVIsize";
			this.AVIsize.Size = new global::System.Drawing.Size(100, 21);
			this.AVIsize.TabIndex = 2;
			this.label2.AutoSize = true;
			this.label2.Location = new global::System.Drawing.Point(20, 86);
			this.label2.Name = "label2";
			this.label2.TabIndex = 3;
			this.label2.Text = "Colour theme";
			this.colorTheme.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.colorTheme.Items.AddRange(new object[] { WindowsColorTheme.System, WindowsColorTheme.Black, WindowsColorTheme.Blue });
			this.colorTheme.Location = new global::System.Drawing.Point(160, 83);
			this.colorTheme.Name = "colorTheme";
			this.colorTheme.Size = new global::System.Drawing.Size(100, 21);
			this.colorTheme.TabIndex = 4;
			this.Controls.Add(this.isMaximized);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.AVIsize);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.colorTheme);
			this.Name = "SettingsPanel";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        private UserLayoutSettings settings;

        private IContainer container;

        private global::System.Windows.Forms.CheckBox isMaximized;

		private global::System.Windows.Forms.Label label1;

        private global::System.Windows.Forms.ComboBox AVIsize;

		private global::System.Windows.Forms.Label label2;

		private global::System.Windows.Forms.ComboBox colorTheme;
    }
}
