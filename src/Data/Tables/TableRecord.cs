using Data.Records;
using System.Runtime.CompilerServices;

namespace Data.Tables
{
	internal class TableRecord : RecordBase
	{
		private string tableName;

		private string schemaName;

		private string tableAlias;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string TableName()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string SchemaName()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string TableAlias()
		{
			return null;
		}
	}
}
