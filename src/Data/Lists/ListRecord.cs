using Data.Modules;
using System.Runtime.CompilerServices;

namespace Data.Lists
{
	internal class ListRecord : ModuleBase
	{
		private string[] listValues;

		public ListRecord(string[] values)
		{
			listValues = values;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string[] ListValues()
		{
			return listValues;
		}
	}
}
