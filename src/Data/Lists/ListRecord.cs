using Data.Modules;
using System.Runtime.CompilerServices;

namespace Data.Lists
{
	internal class ListRecord : ModuleBase
	{
		private string[] listValues;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string[] ListValues()
		{
			return null;
		}
	}
}
