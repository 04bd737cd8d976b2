using SettingsPanels;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Stg;

namespace Settings
{
	internal class UserLayoutSettings : SimpleUserSettings, IStgSerializable
	{
		private const int DefaultMaxRecent = 1800;

		public UserLayoutSettings()
		{
			// This literal and DefaultMaxRecent both hold 1800; change them together or new
			// settings and the constant will differ.
			this.maxRecent = 1800;
			// Auto-save is on until the stored settings say otherwise.
			this.isAutoSave = true;
		}

		protected override string Path
		{
			get
			{
				return null;
			}
		}

        public void LoadFromStg(StgNode node)
		{
		}

        public void SaveToStg(StgNode node)
		{
		}

        protected override UserSettingsPanel CreatePanel()
		{
			return null;
		}

		public bool IsAutoSave
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public int MaxRecent
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		private void Initialize()
		{
		}

		private void Validate()
		{
		}

		private bool isAutoSave;

		private int maxRecent;

		private long lastSaveTicks;
    }
}
