using Data.Records;
using System.Runtime.CompilerServices;

namespace Data.Queries
{
	internal class QueryRecord : RecordBase
	{
		private string queryText;

		private string queryName;

		private int timeout;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string QueryText()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string QueryName()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Timeout()
		{
			return 0;
		}
	}
}
