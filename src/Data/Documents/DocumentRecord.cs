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

		/// <summary>A toolbar entry: its title, the command line it runs, and the items it shows.</summary>
		public DocumentRecord(string title, string path, ModuleBase[] sections)
		{
			documentTitle = title;
			documentPath = path;
			this.sections = sections;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DocumentTitle()
		{
			return documentTitle;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DocumentPath()
		{
			return documentPath;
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
			return sections;
		}
	}
}
