/*
 * A RecordBase query with text, name and timeout fields; its accessors return null, null and 0.
 */
using Data.Records;

namespace Data.Queries
{
	internal class QueryRecord : RecordBase
	{
		private string queryText;

		private string queryName;

		private int timeout;

		public string QueryText()
		{
			return null;
		}

		public string QueryName()
		{
			return null;
		}

		public int Timeout()
		{
			return 0;
		}
	}
}
