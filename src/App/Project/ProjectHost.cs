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
			return null;
		}

		public TransactionManager TransactionManager
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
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
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryGetWindow(string ID, out IDocumentWindow RDocumentWindow)
		{
			RDocumentWindow = null;
			return true;
		}

		public IDocumentWindow this[string ID]
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ContainsWindow(string ID)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IFramableDocumentWindow AddDocumentWindow(string URL, string Caption, bool KeepExisting)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveWindow(IDocumentWindow RDocumentWindow)
		{
		}

		public int WindowsCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
		}

		public IDocumentWindow ActiveDocument
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OpenDocument(URI uri, bool floating, bool keepOpen)
		{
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
