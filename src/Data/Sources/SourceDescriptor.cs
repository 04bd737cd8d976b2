using SizeCatalogs;
using System.Runtime.CompilerServices;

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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string SourceName()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string SourcePath()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string SourceType()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string SourceUrl()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string[] Tags()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string SourceHash()
		{
			return null;
		}
	}
}
