/*
 * A RecordBase table with name, schema name and alias fields; all three accessors return null.
 */
using Data.Records;

namespace Data.Tables
{
	internal class TableRecord : RecordBase
	{
		private string tableName;

		private string schemaName;

		private string tableAlias;

		public string TableName()
		{
			return null;
		}

		public string SchemaName()
		{
			return null;
		}

		public string TableAlias()
		{
			return null;
		}
	}
}
