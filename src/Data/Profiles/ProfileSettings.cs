using SizeCatalogs;
using System.Runtime.CompilerServices;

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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ProfileName()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string UserName()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Host()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Token()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Theme()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsEnabled()
		{
			return true;
		}
	}
}
