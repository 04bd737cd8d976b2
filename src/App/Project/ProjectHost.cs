using Cad.Windows;
using Projects;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elvora.ApplicationPlatform;
using Elvora.FoundationClasses;
using Elvora.FoundationClasses.Undo;
using Elvora.FoundationClasses.Diagnostics;
using Elvora.Cad.View;
using Elvora.Dwg;
using Elvora.ApplicationPlatform.UserSettings;
using App.Layouts.Passthrough;
using App.Layouts.Storage;
using Cad.Pages;
using FramesLayout;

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

		public ProjectHost(Elvora.ApplicationPlatform.Project project)
		{
			this.project = project;
			windows = new List<DocumentWindowControl>();
			transactionManager = new TransactionManager();
			transactionManager.CreateTransaction += OnCreateTransaction;
			windowStates = new Dictionary<string, WindowState>();
		}

		/// <summary>
		/// A change of a drawing opened read-only is refused, and the user told so once the change
		/// is undone.
		/// </summary>
		private void OnCreateTransaction(object sender, CreateTransactionEventArgs e)
		{
			// A grouped edit (move, copy, erase, paste, ...) names the drawing, a single one the entity.
			Drawing changed = e.Transaction.IdObject as Drawing ?? (e.Transaction.IdObject is Entity ? ((Entity)e.Transaction.IdObject).Drawing : null);
			if (changed != null && changed.ReadOnly)
			{
				e.Cancel = true;
				Form main = Elvora.ApplicationPlatform.ApplicationHost.Current.MainForm;
				main.BeginInvoke((MethodInvoker)delegate { MessageBox.Show(main, changed.Name + " is read-only: the change is refused.", Elvora.Robur.Properties.Resources.nReadOnly, MessageBoxButtons.OK, MessageBoxIcon.Warning); });
			}
		}

		/// <summary>
		/// A window whose drawing has loaded gets the layout kept for its page.
		/// </summary>
		private void OnWindowInitialized(object sender, EventArgs e)
		{
			DocumentWindowControl window = (DocumentWindowControl)sender;
			RootDataSave.Current.GetPart<FramesLayoutSettings>("FramesLayout").Apply(window.UID, (PageWindowFrame)window.Tag);
		}

		/// <summary>
		/// A closing window leaves its page's layout in the user settings, and its place with the
		/// project when it is detached; a window closed in its tab group keeps no place.
		/// </summary>
		private void OnWindowClosed(object sender, EventArgs e)
		{
			DocumentWindowControl window = (DocumentWindowControl)sender;
			RootDataSave.Current.GetPart<FramesLayoutSettings>("FramesLayout").Scrape(window.UID, (PageWindowFrame)window.Tag);
			if (window.GetDockPosition() != 0)
			{
				window.SaveLayout();
			}
			else
			{
				window.ResetLayout();
			}
			RemoveWindow(window);
		}

		public Elvora.ApplicationPlatform.Project CurrentProject()
		{
			return project;
		}

		public TransactionManager TransactionManager
		{
			get
			{
				return transactionManager;
			}
		}

		/// <summary>
		/// Closes the project: its windows, then its undo history; false when a window refuses,
		/// which keeps the project open.
		/// </summary>
		public bool Close()
		{
			return TryClose(true);
		}

		/// <summary>
		/// The undo history of the closed drawings goes; a drawing opened later starts a new one.
		/// </summary>
		private void ReleaseEnvironment()
		{
			transactionManager = new TransactionManager();
			transactionManager.CreateTransaction += OnCreateTransaction;
		}

		/// <summary>
		/// Closes the windows one by one; the first whose closing handlers refuse stops it, the
		/// windows left stay open and false is returned. With close, the project lets go of its
		/// environment once all are closed.
		/// </summary>
		private bool TryClose(bool close)
		{
			foreach (DocumentWindowControl window in windows.ToArray())
			{
				if (!window.Close())
				{
					return false;
				}
			}
			if (close)
			{
				ReleaseEnvironment();
			}
			return true;
		}

		public EnvironmentList EnvironmentList
		{
			get
			{
				return null;
			}
		}

		public IEnumerable<IDocumentWindow> GetWindows()
		{
			return windows;
		}

		public bool TryGetWindow(string id, out IDocumentWindow documentWindow)
		{
			documentWindow = windows.Find(window => window.UID == id);
			return documentWindow != null;
		}

		public IDocumentWindow this[string id]
		{
			get
			{
				IDocumentWindow window;
				TryGetWindow(id, out window);
				return window;
			}
		}

		public bool ContainsWindow(string id)
		{
			return this[id] != null;
		}

		/// <summary>
		/// Puts a new document window for the URL in the active tab group of the main window's
		/// document area; with keepExisting, a window already open for the URL is returned instead.
		/// </summary>
		public IFramableDocumentWindow AddDocumentWindow(string url, string caption, bool keepExisting)
		{
			if (keepExisting && ContainsWindow(url))
			{
				return (IFramableDocumentWindow)this[url];
			}
			DocumentWindowControl window = ((Shell.MainFormHost)Elvora.ApplicationPlatform.ApplicationHost.Current.MainForm).Documents.GetActiveDocument().CreateDocument(caption, url, project, false);
			window.SetUndoManager(transactionManager);
			windows.Add(window);
			((IDocumentWindow)window).Load += OnWindowInitialized;
			window.Closed += OnWindowClosed;
			return window;
		}

		public void RemoveWindow(IDocumentWindow documentWindow)
		{
			windows.Remove((DocumentWindowControl)documentWindow);
		}

		public int WindowsCount
		{
			get
			{
				return windows.Count;
			}
		}

		public IDocumentWindow ActiveDocument
		{
			get
			{
				return windows.Find(window => window.GetIsActive());
			}
		}

		public void OpenDocument(URI uri, bool floating, bool keepOpen)
		{
			Open(uri, floating, keepOpen, false);
		}

		/// <summary>
		/// Reads the drawing and shows it in a document window, which becomes the active one. A
		/// drawing that cannot be read is reported to the application's log. The window gets the
		/// layout kept for its page; floating, or left detached when it last closed, it opens in a
		/// form of its own. A read-only drawing refuses changes and its page keeps no layout.
		/// </summary>
		private void Open(URI uri, bool floating, bool keepOpen, bool readOnly)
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
			DocumentWindowControl window = (DocumentWindowControl)AddDocumentWindow(uri.ToString(), readOnly ? uri.FileName + " (" + Elvora.Robur.Properties.Resources.nReadOnly + ")" : uri.FileName, keepOpen);
			if (window.CadView == null)
			{
				drawing.UndoManager = transactionManager;
				drawing.ReadOnly = readOnly;
				((PageWindowFrame)window.Tag).LayoutStorage = readOnly ? PassthroughLayoutStorage.PassthroughInstance : LayoutStorage.Instance;
				window.CadView = new CadView(drawing);
				window.OnLoadCompleted(EventArgs.Empty);
				if (floating || windowStates.ContainsKey(window.UID))
				{
					((Shell.MainFormHost)Elvora.ApplicationPlatform.ApplicationHost.Current.MainForm).Documents.GetTabs().Detach(window);
				}
			}
			window.Activate();
		}

		public void OpenDocumentReadOnly(URI uri, bool floating, bool keepOpen)
		{
			Open(uri, floating, keepOpen, true);
		}

		internal void SaveWindowState(string id, Rectangle bounds, bool maximized)
		{
			windowStates[id] = new WindowState { Bounds = bounds, IsMaximized = maximized };
		}

		internal void ResetWindowState(string id)
		{
			windowStates.Remove(id);
		}

		/// <summary>
		/// Gives the form of the window the bounds kept for it, maximized if it was; false when
		/// none are kept.
		/// </summary>
		internal bool RestoreWindowState(DocumentWindowControl window)
		{
			WindowState state;
			if (!windowStates.TryGetValue(window.UID, out state))
			{
				return false;
			}
			Form form = window.GetHostForm();
			form.StartPosition = FormStartPosition.Manual;
			form.WindowState = FormWindowState.Normal;
			form.Bounds = state.Bounds;
			if (state.IsMaximized)
			{
				window.Maximize();
			}
			return true;
		}

		private static void HideToolBox()
		{
		}

		private static void CloseFramedWindows()
		{
		}

		private static void CloseDockForms()
		{
		}

		private class WindowState
		{
			public Rectangle Bounds;

			public bool IsMaximized;

			public WindowState()
			{
			}
		}
	}
}
