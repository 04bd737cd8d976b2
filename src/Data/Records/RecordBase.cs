/*
 * The ProjectNode base of the query, table and variant records; RecordId returns null.
 */
using Models;

namespace Data.Records
{
	internal class RecordBase : ProjectNode
	{
		private string recordId;

		public string RecordId()
		{
			return null;
		}
	}
}
