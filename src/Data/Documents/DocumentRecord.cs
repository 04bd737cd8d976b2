/*
 * A ProjectNode record built from a title, a path and an array of ModuleBase sections. Those three
 * accessors return what was passed, while the author, comment, read-only flag and counts return
 * fixed values whatever the fields hold.
 */
using Data.Modules;
using Models;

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
			// No argument is checked, so a null is kept as given; the sections array is held by
			// reference, so later changes to it show through Sections.
			documentTitle = title;
			documentPath = path;
			this.sections = sections;
		}

		public string DocumentTitle()
		{
			return documentTitle;
		}

		public string DocumentPath()
		{
			return documentPath;
		}

		public string DocumentAuthor()
		{
			return null;
		}

		public string DocumentComment()
		{
			return null;
		}

		public bool IsReadOnly()
		{
			return true;
		}

		public int PageCount()
		{
			return 0;
		}

		public int Revision()
		{
			return 0;
		}

		public int Order()
		{
			return 0;
		}

		public ModuleBase[] Sections()
		{
			return sections;
		}
	}
}
