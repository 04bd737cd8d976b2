/*
 * A RecordBase variant with a name and a default flag; VariantName returns null and IsDefault
 * returns true.
 */
using Data.Records;

namespace Data.Variants
{
	internal class VariantRecord : RecordBase
	{
		private string variantName;

		private bool isDefault;

		public string VariantName()
		{
			return null;
		}

		public bool IsDefault()
		{
			return true;
		}
	}
}
