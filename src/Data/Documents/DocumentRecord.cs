using Data.Modules;
using Models;
using System.Runtime.CompilerServices;

namespace Data.Documents
{
	internal class DocumentRecord : ProjectNode
	{
		private string documentTitle;

		private string documentPath;

		private string documentAuthor;

		private string documentComment;

		private bool isReadOnly;

		private int pageCount;

		private int revision;

		private int order;

		private ModuleBase[] sections;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DocumentTitle()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DocumentPath()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DocumentAuthor()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DocumentComment()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsReadOnly()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int PageCount()
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Revision()
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Order()
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ModuleBase[] Sections()
		{
			return null;
		}
	}
}
