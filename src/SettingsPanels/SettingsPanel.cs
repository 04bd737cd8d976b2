using System;
using System.ComponentModel;
using System.Windows.Forms;
using Settings;
using Elvora.ApplicationPlatform.UserSettings;

namespace SettingsPanels
{
	internal class SettingsPanel : UserSettingsPanel
	{
        /// <summary>
        /// Works on the UserLayoutSettings object passed in, so changes committed here reach every
        /// holder of that same instance.
        /// </summary>
        public SettingsPanel(UserLayoutSettings a)
		{
			// Set before InitializeComponent so the designer code starts from a null container.
			this.container = null;
			this.settings = a;
			this.InitializeComponent();
		}

		protected internal override void OnInit(EventArgs e)
		{
        }

		protected internal override bool OnCommit(CommitEventArgs a)
		{
			return true;
		}

		protected override void Dispose(bool disposing)
		{
		}

		private void InitializeComponent()
		{
		}

        private UserLayoutSettings settings;

        private IContainer container;

        private global::System.Windows.Forms.CheckBox isMaximized;

		private global::System.Windows.Forms.Label label1;

        private global::System.Windows.Forms.ComboBox AVIsize;
    }
}
