using Counters;
using Data.Records;
using System.Runtime.CompilerServices;

namespace Data.Collections
{
	internal class CollectionList : CountedNode
	{
		private RecordBase[] items;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RecordBase[] Items()
		{
			return null;
		}
	}
}
