using Data.Modules;
using System.Runtime.CompilerServices;

namespace Data.Bundles
{
	internal class BundleRecord : ModuleBase
	{
		private string bundleName;

		private string bundleVersion;

		private string bundleVendor;

		private string bundleLicense;

		private string bundleChecksum;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string BundleName()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string BundleVersion()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string BundleVendor()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string BundleLicense()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string BundleChecksum()
		{
			return null;
		}
	}
}
