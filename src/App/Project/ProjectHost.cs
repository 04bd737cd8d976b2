using Cad.Windows;
using Projects2;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Elvora.ApplicationPlatform;
using Elvora.FoundationClasses;
using Elvora.FoundationClasses.Undo;
using Elvora.FoundationClasses.Diagnostics;
using Elvora.Cad.View;
using Elvora.Dwg;

namespace App.Project
{
	internal class ProjectHost : MarshalByRefObject, IProjectImp
	{
		private ProjectList projectList;

		private EnvironmentList environmentList;

		private List<DocumentWindowControl> windows;

		private TransactionManager transactionManager;

		private Elvora.ApplicationPlatform.Project project;

		private Dictionary<string, WindowState> windowStates;

		private long counter;

		private static Action closingAction;

		private static Action closedAction;

		private static MethodInvoker toolBoxInvoker;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProjectHost(Elvora.ApplicationPlatform.Project project)
		{
			this.project = project;
			windows = new List<DocumentWindowControl>();
			transactionManager = new TransactionManager();
			windowStates = new Dictionary<string, WindowState>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCreateTransaction(object sender, CreateTransactionEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnWindowInitialized(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Elvora.ApplicationPlatform.Project CurrentProject()
		{
			return project;
		}

		public TransactionManager TransactionManager
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return transactionManager;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Close()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReleaseEnvironment()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool TryClose(bool close)
		{
			return true;
		}

		public EnvironmentList EnvironmentList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<IDocumentWindow> GetWindows()
		{
			return windows;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryGetWindow(string ID, out IDocumentWindow RDocumentWindow)
		{
			RDocumentWindow = windows.Find(window => window.UID == ID);
			return RDocumentWindow != null;
		}

		public IDocumentWindow this[string ID]
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				IDocumentWindow window;
				TryGetWindow(ID, out window);
				return window;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ContainsWindow(string ID)
		{
			return this[ID] != null;
		}

		/// <summary>
		/// Puts a new document window for the URL in the active tab group of the main window's
		/// document area; with KeepExisting, a window already open for the URL is returned instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IFramableDocumentWindow AddDocumentWindow(string URL, string Caption, bool KeepExisting)
		{
			if (KeepExisting && ContainsWindow(URL))
			{
				return (IFramableDocumentWindow)this[URL];
			}
			DocumentWindowControl window = ((Shell.MainFormHost)Elvora.ApplicationPlatform.ApplicationHost.Current.MainForm).Documents.GetActiveDocument().CreateDocument(Caption, URL, project, false);
			window.SetUndoManager(transactionManager);
			windows.Add(window);
			window.Closed += delegate { RemoveWindow(window); };
			return window;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveWindow(IDocumentWindow RDocumentWindow)
		{
			windows.Remove((DocumentWindowControl)RDocumentWindow);
		}

		public int WindowsCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return windows.Count;
			}
		}

		public IDocumentWindow ActiveDocument
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return windows.Find(window => window.GetIsActive());
			}
		}

		/// <summary>
		/// Reads the drawing and shows it in a document window, which becomes the active one. A
		/// drawing that cannot be read is reported to the application's log.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OpenDocument(URI uri, bool floating, bool keepOpen)
		{
			Drawing drawing;
			try
			{
				drawing = Drawing.Open(uri.LocalPath);
			}
			catch (Exception e) when (e is System.IO.IOException || e is DwgException || e is UnauthorizedAccessException)
			{
				ApplicationLogger.Write(new TaskRecord(null, new TaskIdentity(uri.FileName), e.Message, TaskState.Error, e, null));
				return;
			}
			DocumentWindowControl window = (DocumentWindowControl)AddDocumentWindow(uri.ToString(), uri.FileName, keepOpen);
			if (window.CadView == null)
			{
				drawing.UndoManager = transactionManager;
				window.CadView = new CadView(drawing);
			}
			window.Activate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OpenDocumentReadOnly(URI uri, bool floating, bool keepOpen)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void HideToolBox()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void CloseFramedWindows()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void CloseDockForms()
		{
		}

		private class WindowState
		{
			public Rectangle Bounds;

			public bool IsMaximized;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public WindowState()
			{
			}
		}
	}
}
