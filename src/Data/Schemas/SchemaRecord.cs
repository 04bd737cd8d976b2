/*
 * A ModuleBase record built from a name alone; SchemaName returns that name, and the other
 * accessors return fixed values: null, 0, or true for IsStrict.
 */
using Data.Modules;

namespace Data.Schemas
{
	internal class SchemaRecord : ModuleBase
	{
		private string schemaName;

		private string schemaVersion;

		private string schemaOwner;

		private int fieldCount;

		private int maxDepth;

		private bool isStrict;

		/// <summary>A command, by the name it is run with.</summary>
		public SchemaRecord(string name)
		{
			// The name is stored without a check, so a null name comes back as null.
			schemaName = name;
		}

		public string SchemaName()
		{
			return schemaName;
		}

		public string SchemaVersion()
		{
			return null;
		}

		public string SchemaOwner()
		{
			return null;
		}

		public int FieldCount()
		{
			return 0;
		}

		public int MaxDepth()
		{
			return 0;
		}

		public bool IsStrict()
		{
			return true;
		}
	}
}
