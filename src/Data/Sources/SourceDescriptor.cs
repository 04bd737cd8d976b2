/*
 * A SizeSpec declaring a source's name, path, type, URL, hash and tags; none is set in this class,
 * and every accessor, Tags included, returns null.
 */
using SizeCatalogs;

namespace Data.Sources
{
	internal class SourceDescriptor : SizeSpec
	{
		private string sourceName;

		private string sourcePath;

		private string sourceType;

		private string sourceUrl;

		private string sourceHash;

		private string[] tags;

		public string SourceName()
		{
			return null;
		}

		public string SourcePath()
		{
			return null;
		}

		public string SourceType()
		{
			return null;
		}

		public string SourceUrl()
		{
			return null;
		}

		public string[] Tags()
		{
			return null;
		}

		public string SourceHash()
		{
			return null;
		}
	}
}
