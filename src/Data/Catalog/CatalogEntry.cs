using SizeCatalogs;
using System.Runtime.CompilerServices;

namespace Data.Catalog
{
	internal class CatalogEntry : SizeSpec
	{
		private string identifier;

		private int priority;

		private string vendor;

		private string summary;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Identifier()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Vendor()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Summary()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Priority()
		{
			return 0;
		}
	}
}
