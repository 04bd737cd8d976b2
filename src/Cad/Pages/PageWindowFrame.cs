/*
 * Adapts the DocumentWindowControl of one tab page to the frame interfaces the platform works
 * with, reading caption, handle, UID and view from that window and sending thread marshaling to
 * the owner control. Close goes through the SupportClose flag and the frame's Closing event before
 * the window's own close runs. The tab menu is built on the first GetPageEntries call: the frame
 * adds its close, rename and edit entries, CreateMenu handlers add theirs, and the list is kept
 * for SelectEntry and RemoveEntry. Close all and Close others reach sibling pages through the Tag
 * of each window in the same tab group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using Cad.Windows;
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
        private const int MaxEntries = 20;
        private Control owner;
        /// <summary>
        /// Null until OnCreateMenu runs; GetPageEntries and DoCreateMenu fill it, and each later
        /// DoCreateMenu call replaces it with the new args list.
        /// </summary>
        private List<PluginRegistry.MenuEntry> entries;
        private Elvora.Controls.Common.PageItem selectedPageItem;
        private DocumentWindowControl windowForm;
        private object tag;
        private int index;

        private EventHandler afterRename;
        private EventHandler editing;

        private CancelEventHandler aftRename;
        private CancelEventHandler closing;
        private CancelEventHandler aftEdit;

        private CreateMenuEventHandler eventCreateMenu;

        /// <summary>
        /// Set only from the window's close result, so a cancelled close leaves it false and the
        /// page can be closed later.
        /// </summary>
        private bool bIsClosed;
        private bool bIsUnlocked;
        private bool bIsSubclassed;
        private bool bIsCreated;

        private bool supportClose = true;
        private bool supportRename = true;
        private bool supportEdit = true;
        private bool supportRemove = true;

        private ILayoutStorage layoutStorage;

        public PageWindowFrame(Elvora.Controls.Common.PageItem pageItem, DocumentWindowControl windowForm, Control owner)
        {
            this.owner = owner;
            this.selectedPageItem = pageItem;
            this.windowForm = windowForm;
        }

        public event EventHandler AfterRename
        {
            add
            {
                afterRename += value;
            }
            remove
            {
                afterRename -= value;
            }
        }

        public event EventHandler Editing
        {
            add
            {
                editing += value;
            }
            remove
            {
                editing -= value;
            }
        }

        /// <summary>
        /// The page's tab text, which is its document window's caption.
        /// </summary>
        public string Caption
        {
            get { return windowForm.Text; }
            set { windowForm.Text = value; }
        }

        /// <summary>
        /// Closes the page's document window unless a Closing handler or the window itself keeps
        /// it open.
        /// </summary>
        public bool Close()
        {
            // Once a close has gone ahead, every later call stops here and returns false, even
            // though the window's own Close would report true for a closed window.
            if (!CanClose())
            {
                return false;
            }
            CancelEventArgs e = new CancelEventArgs();
            // Closing handlers run before the window's FormClosing handlers, and any of them can
            // set Cancel to stop the close.
            OnClosing(e);
            if (e.Cancel)
            {
                return false;
            }
            bIsClosed = windowForm.Close();
            return bIsClosed;
        }

        private bool CanClose()
        {
            return !bIsClosed && SupportClose;
        }

        public event CancelEventHandler Closing
        {
            add
            {
                closing += value;
            }
            remove
            {
                closing -= value;
            }
        }

        public event CancelEventHandler Removing
        {
            add
            {
            }
            remove
            {
            }
        }

        public event CancelEventHandler Deleting
        {
            add
            {
            }
            remove
            {
            }
        }

        public System.Windows.Forms.Control Control
        {
            get { return windowForm; }
        }

        public event CreateMenuEventHandler CreateMenu
        {
            add
            {
                eventCreateMenu += value;
            }
            remove
            {
                eventCreateMenu -= value;
            }
        }

        public void DoCreateMenu(CreateMenuEventArgs args)
        {
            OnCreateMenu(args);
        }

        public Elvora.ApplicationPlatform.IFramableDocumentWindow Document
        {
            get { return windowForm; }
        }

        /// <summary>
        /// Asks for a new caption; an accepted one is set and AfterRename raised.
        /// </summary>
        public void Rename()
        {
            string name = Caption;
            // The dialog starts from the current caption through the ref argument; when it returns
            // false, the caption stays as it was and AfterRename is not raised.
            if (Elvora.Robur.UserSettings.InputNameDialog.Execute(Elvora.Robur.Properties.Resources.sRename, Elvora.Robur.Properties.Resources.sEnterNewName, ref name))
            {
                Caption = name;
                OnAfterRename(EventArgs.Empty);
            }
        }

        public void RefreshView()
        {
            // The window's view stays null until its CadView setter runs, so a page without a view
            // is skipped here.
            if (CadView != null)
            {
                CadView.Invalidate();
            }
        }

        public bool SupportClose
        {
            get { return supportClose; }
            set { supportClose = value; }
        }

        public bool SupportRename
        {
            get { return supportRename; }
            set { supportRename = value; }
        }

        public bool SupportEdit
        {
            get { return supportEdit; }
            set { supportEdit = value; }
        }

        public bool SupportRemove
        {
            get { return supportRemove; }
            set { supportRemove = value; }
        }

        public string UID
        {
            get { return windowForm.UID; }
        }

        public Elvora.Cad.View.CadView CadView
        {
            get { return windowForm.CadView; }
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// The ISynchronizeInvoke members exist so that callers on other threads can marshal work
        /// onto the thread of the frame, which is the thread of its owner control.
        /// </summary>
        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            // Each of these members passes straight to the owner control, so calls are marshaled
            // onto the thread that created that control.
            return owner.BeginInvoke(method, args);
        }

        public object EndInvoke(IAsyncResult result)
        {
            return owner.EndInvoke(result);
        }

        public object Invoke(Delegate method, object[] args)
        {
            return owner.Invoke(method, args);
        }

        public bool InvokeRequired
        {
            get { return owner.InvokeRequired; }
        }

        public IntPtr Handle
        {
            get { return windowForm.Handle; }
        }

        /// <summary>
        /// The entries of the page's tab menu, made on first use.
        /// </summary>
        public List<PluginRegistry.MenuEntry> GetPageEntries()
        {
            // The menu is made at most once this way; later calls return the same list, including
            // any changes made through RemoveEntry.
            if (entries == null)
            {
                DoCreateMenu(new CreateMenuEventArgs());
            }
            return entries;
        }

        public Elvora.ApplicationPlatform.ILayoutStorage LayoutStorage
        {
            get
            {
                return layoutStorage;
            }
            set
            {
                layoutStorage = value;
            }
        }

        public void SelectEntry(PluginRegistry.MenuEntry entry, bool selected)
        {
            entry.Selected = selected;
        }

        public void RemoveEntry(PluginRegistry.MenuEntry entry)
        {
            // Needs the entries to exist already, by GetPageEntries or DoCreateMenu; while the
            // field is still null this throws a NullReferenceException.
            entries.Remove(entry);
        }

        private void OnClosing(CancelEventArgs e)
        {
            if (closing != null)
            {
                closing(this, e);
            }
        }

        private void OnRemoving(CancelEventArgs e)
        {
        }

        public void OnAfterRename(EventArgs args)
        {
            if (afterRename != null)
            {
                afterRename(this, args);
            }
        }

        /// <summary>
        /// Puts the entries of the actions the page supports in the menu being made, then lets the
        /// CreateMenu handlers add theirs; the page keeps them all as its entries.
        /// </summary>
        private void OnCreateMenu(CreateMenuEventArgs args)
        {
            if (SupportClose)
            {
                args.Entries.Add(new PluginRegistry.MenuEntry(Elvora.Robur.Properties.Resources.sClose, OnCloseMenu));
                args.Entries.Add(new PluginRegistry.MenuEntry("Close all", OnCloseAllMenu));
                args.Entries.Add(new PluginRegistry.MenuEntry("Close others", OnCloseOthersMenu));
            }
            if (SupportRename)
            {
                args.Entries.Add(new PluginRegistry.MenuEntry(Elvora.Robur.Properties.Resources.sRename, OnRenameMenu));
            }
            if (SupportEdit)
            {
                args.Entries.Add(new PluginRegistry.MenuEntry("Edit", OnEditMenu));
            }
            // The handlers run after the built-in entries are added, so their entries come after
            // Close, Rename and Edit in the list.
            if (eventCreateMenu != null)
            {
                eventCreateMenu(this, args);
            }
            // The stored list is the args list itself, so entries added to args.Entries after this
            // call also show up in GetPageEntries.
            entries = args.Entries;
        }

        private void OnCloseMenu(object sender, MenuActionEventArgs e)
        {
            Close();
        }

        private void OnCloseAllMenu(object sender, MenuActionEventArgs e)
        {
            // Each page decides for itself: one whose Closing handler cancels stays open, and the
            // loop still goes on to the rest.
            foreach (PageWindowFrame page in GetPages())
            {
                page.Close();
            }
        }

        private void OnCloseOthersMenu(object sender, MenuActionEventArgs e)
        {
            foreach (PageWindowFrame page in GetPages())
            {
                // The comparison is by reference, so only this frame is left open.
                if (page != this)
                {
                    page.Close();
                }
            }
        }

        private void OnRenameMenu(object sender, MenuActionEventArgs e)
        {
            Rename();
        }

        /// <summary>
        /// Editing is raised and the page's window becomes the active one, its view taking the
        /// input.
        /// </summary>
        private void OnEditMenu(object sender, MenuActionEventArgs e)
        {
            if (editing != null)
            {
                editing(this, EventArgs.Empty);
            }
            // Activate returns at once if the window is already in the middle of activating, so a
            // handler that activates it first does not cause a second pass.
            windowForm.Activate();
            if (CadView != null)
            {
                CadView.Focus();
            }
        }

        /// <summary>
        /// The frames of the pages in the tab set of this page's window, in tab order.
        /// </summary>
        private List<PageWindowFrame> GetPages()
        {
            // Every window in the group must carry its PageWindowFrame in Tag; any other object
            // makes the cast throw. ToList gives a snapshot, so the close loops iterate over a
            // fixed list even if closing removes windows from the group.
            return windowForm.GetDocument().Documents.Select(window => (PageWindowFrame)window.Tag).ToList();
        }

        public int CountPages()
        {
            return windowForm.GetDocument().TabCount;
        }

        public int GetActiveIndex()
        {
            // List.IndexOf gives -1 when the active document is not among the group's windows. For
            // example, with three windows and the second one active, the result is 1.
            return windowForm.GetDocument().Documents.ToList().IndexOf(windowForm.GetDocument().ActiveDocument);
        }
    }
}
