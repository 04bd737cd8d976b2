/*
 * A SizeSpec with identifier, priority, vendor and summary fields that nothing here sets; the
 * string accessors return null and Priority returns 0.
 */
using SizeCatalogs;

namespace Data.Catalog
{
	internal class CatalogEntry : SizeSpec
	{
		private string identifier;

		private int priority;

		private string vendor;

		private string summary;

		public string Identifier()
		{
			return null;
		}

		public string Vendor()
		{
			return null;
		}

		public string Summary()
		{
			return null;
		}

		public int Priority()
		{
			return 0;
		}
	}
}
