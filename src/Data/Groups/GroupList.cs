using Counters;
using SizeCatalogs;
using System.Runtime.CompilerServices;

namespace Data.Groups
{
	internal class GroupList : CountedNode
	{
		private SizeSpec[] groups;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SizeSpec[] Groups()
		{
			return null;
		}
	}
}
