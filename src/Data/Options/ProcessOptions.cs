/*
 * A SizeSpec with description, validity, category and owner fields; the string accessors return
 * null and IsValid returns true whatever the fields hold.
 */
using SizeCatalogs;

namespace Data.Options
{
	internal class ProcessOptions : SizeSpec
	{
		private string description;

		private bool isValid;

		private string category;

		private string owner;

		public string Description()
		{
			return null;
		}

		public bool IsValid()
		{
			return true;
		}

		public string Category()
		{
			return null;
		}

		public string Owner()
		{
			return null;
		}
	}
}
