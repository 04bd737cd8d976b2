/*
 * Declares a ModuleBase record with fields for a bundle's name, version, vendor, license and
 * checksum; no field is assigned in this class, and each accessor returns null.
 */
using Data.Modules;

namespace Data.Bundles
{
	internal class BundleRecord : ModuleBase
	{
		private string bundleName;

		private string bundleVersion;

		private string bundleVendor;

		private string bundleLicense;

		private string bundleChecksum;

		public string BundleName()
		{
			return null;
		}

		public string BundleVersion()
		{
			return null;
		}

		public string BundleVendor()
		{
			return null;
		}

		public string BundleLicense()
		{
			return null;
		}

		public string BundleChecksum()
		{
			return null;
		}
	}
}
