/*
 * A SizeSpec declaring a profile name, user name, host, token, theme and an enabled flag; no field
 * is set here, each string accessor returns null and IsEnabled returns true.
 */
using SizeCatalogs;

namespace Data.Profiles
{
	internal class ProfileSettings : SizeSpec
	{
		private string profileName;

		private string userName;

		private string host;

		private string token;

		private string theme;

		private bool isEnabled;

		public string ProfileName()
		{
			return null;
		}

		public string UserName()
		{
			return null;
		}

		public string Host()
		{
			return null;
		}

		public string Token()
		{
			return null;
		}

		public string Theme()
		{
			return null;
		}

		public bool IsEnabled()
		{
			return true;
		}
	}
}
