using Data.Modules;
using System.Runtime.CompilerServices;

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
			schemaName = name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string SchemaName()
		{
			return schemaName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string SchemaVersion()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string SchemaOwner()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int FieldCount()
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int MaxDepth()
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsStrict()
		{
			return true;
		}
	}
}
