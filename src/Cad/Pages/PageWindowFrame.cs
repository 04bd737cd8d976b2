using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DocumentWindows;
using PluginManagement;
using Elvora.ApplicationPlatform;
using Elvora.Controls;

namespace Cad.Pages
{
    /// <summary>
    /// Connects a document window with its page item.
    /// </summary>
    internal class PageWindowFrame : Elvora.Cad.View.ICadViewForm, IDocumentWindowFrame, IWin32Window, ISynchronizeInvoke
    {
        /// <summary>
        /// Upper bound of 20 on the number of menu entries.
        /// </summary>
        private const int MaxEntries = 20;
        private Control owner;
        private List<PluginRegistry.MenuEntry> leaders;
        private Elvora.Controls.Common.PageItem selectedPageItem;
        private DocumentWindowForm windowForm;
        private object tag;
        private int index;

        private EventHandler aftPageItemEdit;
        private EventHandler fwdPageItemClick;

        private CancelEventHandler aftRename;
        private CancelEventHandler aftClose;
        private CancelEventHandler aftEdit;

        private CreateMenuEventHandler eventCreateMenu;

        /// <summary>
        /// Lifecycle flags for the frame.
        /// </summary>
        private bool bIsClosed;
        private bool bIsUnlocked;
        private bool bIsSubclassed;
        private bool bIsCreated;

        private ILayoutStorage layoutStorage;

        /// <summary>
        /// Only stores its references. No event wiring is done here.
        /// </summary>
        public PageWindowFrame(Elvora.Controls.Common.PageItem pageItem, DocumentWindowForm windowForm, Control owner)
        {
            this.owner = owner;
            this.selectedPageItem = pageItem;
            this.windowForm = windowForm;
        }

        public event EventHandler AfterRename
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public event EventHandler Editing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public string Caption
        {
            get { return null; }
            set { }
        }

        public bool Close()
        {
            return true;
        }

        /// <summary>
        /// Checked before closing goes ahead.
        /// </summary>
        private bool CanClose()
        {
            return true;
        }

        public event CancelEventHandler Closing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public event CancelEventHandler Removing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public event CancelEventHandler Deleting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public System.Windows.Forms.Control Control
        {
            get { return null; }
        }

        public event CreateMenuEventHandler CreateMenu
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        /// <summary>
        /// Public entry point for building the tab's context menu.
        /// </summary>
        public void DoCreateMenu(CreateMenuEventArgs args)
        {
        }

        public Elvora.ApplicationPlatform.IFramableDocumentWindow Document
        {
            get { return null; }
        }

        public void Rename()
        {
        }

        public void RefreshView()
        {
        }

        /// <summary>
        /// The Support flags set which tab actions are offered: close, rename, edit and remove.
        /// </summary>
        public bool SupportClose
        {
            get { return true; }
            set { }
        }

        public bool SupportRename
        {
            get { return true; }
            set { }
        }

        public bool SupportEdit
        {
            get { return true; }
            set { }
        }

        public bool SupportRemove
        {
            get { return true; }
            set { }
        }

        public string UID
        {
            get { return null; }
        }

        public Elvora.Cad.View.CadView CadView
        {
            get { return null; }
        }

        public object Tag
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// The ISynchronizeInvoke members exist so that callers on other threads can marshal work
        /// onto the thread of the frame.
        /// </summary>
        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            return null;
        }

        public object EndInvoke(IAsyncResult result)
        {
            return null;
        }

        public object Invoke(Delegate method, object[] args)
        {
            return null;
        }

        /// <summary>
        /// True when the caller must use Invoke or BeginInvoke instead of touching the frame
        /// directly.
        /// </summary>
        public bool InvokeRequired
        {
            get { return true; }
        }

        public IntPtr Handle
        {
            get { return FieldCache.fieldimpl21; }
        }

        public List<PluginRegistry.MenuEntry> GetPageEntries()
        {
            return null;
        }

        /// <summary>
        /// Storage where the page layout is saved and restored.
        /// </summary>
        public Elvora.ApplicationPlatform.ILayoutStorage LayoutStorage
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Marks a menu entry as selected or deselected.
        /// </summary>
        public void SelectEntry(PluginRegistry.MenuEntry entry, bool selected)
        {
        }

        public void RemoveEntry(PluginRegistry.MenuEntry entry)
        {
        }

        /// <summary>
        /// Each Closing handler can cancel through CancelEventArgs.
        /// </summary>
        private void OnClosing(CancelEventArgs e)
        {
        }

        private void OnRemoving(CancelEventArgs e)
        {
        }

        public void OnAfterRename(EventArgs args)
        {
        }

        private void OnCreateMenu(CreateMenuEventArgs args)
        {
        }

        /// <summary>
        /// Context-menu handlers for closing this tab, closing all tabs, closing the other tabs,
        /// renaming and editing.
        /// </summary>
        private void OnCloseMenu(object sender, MenuActionEventArgs e)
        {
        }

        private void OnCloseAllMenu(object sender, MenuActionEventArgs e)
        {
        }

        private void OnCloseOthersMenu(object sender, MenuActionEventArgs e)
        {
        }

        private void OnRenameMenu(object sender, MenuActionEventArgs e)
        {
        }

        private void OnEditMenu(object sender, MenuActionEventArgs e)
        {
        }

        /// <summary>
        /// Number of pages in the tab set, and below it the index of the active page.
        /// </summary>
        public int CountPages()
        {
            return 0;
        }

        public int GetActiveIndex()
        {
            return 0;
        }
    }
}
