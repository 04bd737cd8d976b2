using Data.Records;
using System.Runtime.CompilerServices;

namespace Data.Variants
{
	internal class VariantRecord : RecordBase
	{
		private string variantName;

		private bool isDefault;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string VariantName()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsDefault()
		{
			return true;
		}
	}
}
