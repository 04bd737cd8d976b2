/*
 * A CountedNode declaring an array of RecordBase records; its Items accessor returns null.
 */
using Counters;
using Data.Records;

namespace Data.Collections
{
	internal class CollectionList : CountedNode
	{
		private RecordBase[] items;

		public RecordBase[] Items()
		{
			return null;
		}
	}
}
