/*
 * A ModuleBase record wrapping a string array; ListValues returns the very array passed in, not a
 * copy.
 */
using Data.Modules;

namespace Data.Lists
{
	internal class ListRecord : ModuleBase
	{
		private string[] listValues;

		public ListRecord(string[] values)
		{
			listValues = values;
		}

		public string[] ListValues()
		{
			return listValues;
		}
	}
}
