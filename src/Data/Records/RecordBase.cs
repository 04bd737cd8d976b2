using Models;
using System.Runtime.CompilerServices;

namespace Data.Records
{
	internal class RecordBase : ProjectNode
	{
		private string recordId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string RecordId()
		{
			return null;
		}
	}
}
