using System;
using System.Globalization;
using Elvora.Robur.UserSettings;
using SettingsPanels;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Stg;

namespace Settings
{
	internal class UserLayoutSettings : SimpleUserSettings, IStgSerializable
	{
		private const int DefaultAutoSaveInterval = 1800;

		public UserLayoutSettings()
		{
			this.autoSaveInterval = DefaultAutoSaveInterval;
			// Auto-save is on until the stored settings say otherwise.
			this.isAutoSave = true;
		}

		protected override string Path
		{
			get
			{
				return "Layout";
			}
		}

        /// <summary>
        /// A value missing from the node keeps the one set before loading.
        /// </summary>
        public void LoadFromStg(StgNode node)
		{
			string autoSave = node.GetAttributeString("AutoSave");
			string maxRecent = node.GetAttributeString("MaxRecent");
			string colorTheme = node.GetAttributeString("ColorTheme");
			if (autoSave != null)
			{
				this.isAutoSave = bool.Parse(autoSave);
			}
			if (maxRecent != null)
			{
				this.autoSaveInterval = int.Parse(maxRecent, CultureInfo.InvariantCulture);
			}
			if (colorTheme != null)
			{
				this.colorTheme = (WindowsColorTheme)Enum.Parse(typeof(WindowsColorTheme), colorTheme);
			}
		}

        public void SaveToStg(StgNode node)
		{
			node.SetAttributeString("AutoSave", this.isAutoSave.ToString());
			node.SetAttributeString("MaxRecent", this.autoSaveInterval.ToString(CultureInfo.InvariantCulture));
			node.SetAttributeString("ColorTheme", this.colorTheme.ToString());
		}

        protected override UserSettingsPanel CreatePanel()
		{
			return new SettingsPanel(this);
		}

		public bool IsAutoSave
		{
			get
			{
				return this.isAutoSave;
			}
			set
			{
				this.isAutoSave = value;
			}
		}

		public int AutoSaveInterval
		{
			get
			{
				return this.autoSaveInterval;
			}
			set
			{
				this.autoSaveInterval = value;
			}
		}

		/// <summary>The colour theme of the main window, kept by its name.</summary>
		public WindowsColorTheme ColorTheme
		{
			get
			{
				return this.colorTheme;
			}
			set
			{
				this.colorTheme = value;
			}
		}

		private void Initialize()
		{
		}

		private void Validate()
		{
		}

		private bool isAutoSave;

		private int autoSaveInterval;

		private long lastSaveTicks;

		private WindowsColorTheme colorTheme;
    }
}
