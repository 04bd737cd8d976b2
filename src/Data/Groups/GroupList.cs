/*
 * A CountedNode declaring an array of SizeSpec groups; its Groups accessor returns null.
 */
using Counters;
using SizeCatalogs;

namespace Data.Groups
{
	internal class GroupList : CountedNode
	{
		private SizeSpec[] groups;

		public SizeSpec[] Groups()
		{
			return null;
		}
	}
}
