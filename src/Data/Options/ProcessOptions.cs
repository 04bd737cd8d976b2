using SizeCatalogs;
using System.Runtime.CompilerServices;

namespace Data.Options
{
	internal class ProcessOptions : SizeSpec
	{
		private string description;

		private bool isValid;

		private string category;

		private string owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Description()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsValid()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Category()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Owner()
		{
			return null;
		}
	}
}
