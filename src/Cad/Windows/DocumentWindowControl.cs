namespace Cad.Windows
{
    using App.Geometry;
    using App.Tabs;
    using ToolStrips;
    using Data.Documents;
    using Data.Lists;
    using Data.Modules;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Elvora.ApplicationPlatform;
    using Elvora.Cad.View;
    using Elvora.Controls.ObjectInspection.PropertyInspector;
    using Elvora.FoundationClasses.Diesel;
    using Elvora.FoundationClasses.Undo;

    /// <summary>
    /// Document window that shows a DocumentTabStrip inside a HostForm, along with its tool strip
    /// panels, toolbar items, icon and undo state, for the application platform.
    /// </summary>
    class DocumentWindowControl : UserControl, Elvora.ApplicationPlatform.IDocumentWindow, Elvora.ApplicationPlatform.IFramableDocumentWindow
    {
        /// <summary>
        /// Win32 flag values passed to EnableMenuItem. MF_BYCOMMAND picks the item by its command
        /// id rather than its position, and MF_DISABLED greys it out.
        /// </summary>
        private const int MF_BYCOMMAND = 0x0;
        private const int MF_DISABLED = 0x2;
        /// <summary>
        /// Command id of the Close item in a window's system menu. It is the item that has to be
        /// disabled when closing is not allowed.
        /// </summary>
        private const int SC_CLOSE = 0xF060;


        private DocumentTabStrip document;
        private string caption;
        private string identifier;
        private Elvora.ApplicationPlatform.Project project;
        private bool closed;
        /// <summary>
        /// Window state is stored as a plain int rather than as an enum.
        /// </summary>
        private int state;
        private System.Drawing.Icon icon;
        private System.Windows.Forms.ToolStripPanel topPanel;
        private System.Windows.Forms.ToolStripPanel bottomPanel;
        private System.Windows.Forms.ToolStripPanel leftPanel;
        private List<PluginToolStrip> toolbarItems;
        /// <summary>
        /// Flag that is set while an activation is in progress.
        /// </summary>
        private bool activating;
        private System.EventHandler loadHandler;
        private HostForm hostForm;
        private bool inspectorHidden;
        private System.EventHandler loadCompleted;
        private System.Windows.Forms.FormClosingEventHandler formClosing;
        private System.EventHandler closedHandler;
        /// <summary>
        /// Undo state attached to this window, exposed through GetUndoManager and SetUndoManager.
        /// </summary>
        private TransactionManager undoManager;
        private CadView cadView;

        
        /// <summary>
        /// GetSystemMenu returns the handle of a window's system menu. Passing revert as false
        /// returns the current menu so that it can be changed.
        /// </summary>
        [DllImport("user32")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool revert);
        /// <summary>
        /// EnableMenuItem enables or disables a single item in a menu. Its flags are combined from
        /// the MF_ constants above.
        /// </summary>
        [DllImport("user32")]
        private static extern bool EnableMenuItem(IntPtr menu, uint itemId, uint enable);

        public DocumentWindowControl(DocumentTabStrip document, string caption, string identifier, Elvora.ApplicationPlatform.Project project)
        {
            this.document = document;
            this.caption = caption;
            this.identifier = identifier;
            this.project = project;
            toolbarItems = new List<PluginToolStrip>();
            Text = caption;
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The view of the window's drawing, filling the window below its toolbar of the
        /// drawing's layers.
        /// </summary>
        public CadView CadView
        {
            get => cadView;
            set
            {
                cadView = value;
                cadView.Dock = DockStyle.Fill;
                Controls.Add(cadView);
                toolbarItems.Add(new PluginToolStrip("Layers", new[] { new DocumentRecord("Layers", null, new ModuleBase[] { new ListRecord(value.Document.Layers.Select(l => l.Name).ToArray()) }) }));
                topPanel = new ToolStripPanel { Dock = DockStyle.Top };
                topPanel.Join(toolbarItems[0]);
                Controls.Add(topPanel);
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message message)
        {
            base.WndProc(ref message);
        }

        public DocumentTabStrip GetDocument() => 
            document;

        /// <summary>
        /// Makes the window the active one of its tab group and the group the active one; a
        /// detached window's form is brought to the front.
        /// </summary>
        public void Activate()
        {
            if (activating)
            {
                return;
            }
            activating = true;
            try
            {
                document.ActiveDocument = this;
                document.Host.SetActiveDocument(document);
                if (hostForm != null && Parent == hostForm)
                {
                    hostForm.Activate();
                }
                Elvora.Robur.Environment.Environment.App.OnActiveDocumentChanged();
            }
            finally
            {
                activating = false;
            }
        }

        /// <summary>
        /// Maximizes the window's own form; it shows so once the window is detached.
        /// </summary>
        public void Maximize()
        {
            GetHostForm().WindowState = FormWindowState.Maximized;
        }

        public string ClassUID
        {
            get => 
                null;
        }

        /// <summary>
        /// Overload that takes the closing arguments from the host form. Subclasses may override it
        /// to take part in closing.
        /// </summary>
        public virtual void Close(System.Windows.Forms.FormClosingEventArgs e)
        {
            if (formClosing != null)
            {
                formClosing(this, e);
            }
        }

        /// <summary>
        /// Closes the window and returns whether the close went ahead: a FormClosing handler or
        /// the tab group can keep it open. A detached window's form closes with it.
        /// </summary>
        public bool Close()
        {
            if (closed)
            {
                return true;
            }
            System.Windows.Forms.FormClosingEventArgs e = new System.Windows.Forms.FormClosingEventArgs(CloseReason.UserClosing, false);
            Close(e);
            if (e.Cancel || !document.CanClose(this))
            {
                return false;
            }
            closed = true;
            HostForm form = hostForm;
            OnClosed(EventArgs.Empty);
            Dispose();
            if (form != null)
            {
                form.CloseHost();
            }
            Elvora.Robur.Environment.Environment.App.OnActiveDocumentChanged();
            return true;
        }

        /// <summary>
        /// Whether the Close button is offered. This relates to the SC_CLOSE system menu item,
        /// which EnableMenuItem can disable.
        /// </summary>
        public bool CloseButton
        {
            get => 
                true;
            set
            {
            }
        }

        public System.Drawing.Icon Icon
        {
            get => 
                null;
            set
            {
            }
        }

        public event EventHandler Closed
        {
            add
            {
                closedHandler += value;
            }
            remove
            {
                closedHandler -= value;
            }
        }

        public event FormClosingEventHandler FormClosing
        {
            add
            {
                formClosing += value;
            }
            remove
            {
                formClosing -= value;
            }
        }

        /// <summary>
        /// Explicit implementation, so the Load event is reached only through IDocumentWindow.
        /// </summary>
        event EventHandler Elvora.ApplicationPlatform.IDocumentWindow.Load
        {
            add
            {
                loadHandler += value;
            }
            remove
            {
                loadHandler -= value;
            }
        }

        public Project Project
        {
            get => 
                project;
        }

        public ITransactionManager TransactionManager
        {
            get => 
                undoManager;
        }

        public string UID
        {
            get => 
                identifier;
        }

        /// <summary>
        /// The active window of its tab group is the active one.
        /// </summary>
        public bool GetIsActive() => 
            document.ActiveDocument == this;

        /// <summary>
        /// Hidden from the property grid, because this is runtime state and not a design-time
        /// setting.
        /// </summary>
        [Browsable(false)]
        public bool IsInspectorHidden
        {
            get => 
                true;
            set
            {
            }
        }

        public virtual TransactionManager OwnerTransactionManager
        {
            get => 
                undoManager;
        }

        public virtual void OnClosed(System.EventArgs e)
        {
            if (closedHandler != null)
            {
                closedHandler(this, e);
            }
        }

        public void AttachEngine(Elvora.FoundationClasses.Diesel.DieselEngine engine)
        {
        }

        public List<PluginToolStrip> GetToolbarItems() => 
            toolbarItems;

        public System.Windows.Forms.ToolStripPanel GetTopPanel() => 
            topPanel;

        public System.Windows.Forms.ToolStripPanel GetBottomPanel() => 
            null;

        public System.Windows.Forms.ToolStripPanel GetLeftPanel() => 
            null;

        /// <summary>
        /// Gives the default objects for the property inspector. The out parameter reports how they
        /// are to be selected, and the base version returns null.
        /// </summary>
        public virtual System.Collections.IEnumerable GetDefaultProperty(out SelectMode mode)
        {
            mode = default(SelectMode);
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Raises the load-completed notification, IDocumentWindow.Load, once the document has
        /// finished loading.
        /// </summary>
        public void OnLoadCompleted(System.EventArgs e)
        {
            if (loadHandler != null)
            {
                loadHandler(this, e);
            }
        }

        public TransactionManager GetUndoManager() => 
            undoManager;

        public void SetUndoManager(TransactionManager value)
        {
            undoManager = value;
        }

        /// <summary>
        /// Drops the place the project keeps for the window.
        /// </summary>
        public void ResetLayout()
        {
            ((App.Project.ProjectHost)Elvora.Robur.Environment.Environment.App.Project).ResetWindowState(UID);
        }

        /// <summary>
        /// The project keeps the place of a detached window: its form's bounds (those it has when
        /// not maximized) and whether it is maximized.
        /// </summary>
        public void SaveLayout()
        {
            if (GetDockPosition() != 0)
            {
                ((App.Project.ProjectHost)Elvora.Robur.Environment.Environment.App.Project).SaveWindowState(UID, hostForm.WindowState == FormWindowState.Normal ? hostForm.Bounds : hostForm.RestoreBounds, GetIsMaximized());
            }
        }

        public bool GetIsMaximized() => 
            hostForm != null && hostForm.WindowState == FormWindowState.Maximized;

        /// <summary>
        /// The form that hosts this control when it is detached from its tab group, made on first
        /// use.
        /// </summary>
        public System.Windows.Forms.Form GetHostForm() => 
            hostForm ?? (hostForm = new HostForm(this));

        /// <summary>
        /// The dock position is reported as a plain int: 0 in its tab group, 1 detached in its own
        /// form.
        /// </summary>
        public int GetDockPosition() => 
            hostForm != null && Parent == hostForm ? 1 : 0;

        public int GetZOrder() => 
            0;

        /// <summary>
        /// Form that hosts the owning DocumentWindowControl. It passes activation, load, resize,
        /// closing and command keys on to that owner.
        /// </summary>
        private class HostForm : System.Windows.Forms.Form
        {
            private DocumentWindowControl owner;

            /// <summary>
            /// Set while the form's own closing closes the owner, so the owner does not close the
            /// form again.
            /// </summary>
            private bool closing;

            public HostForm(DocumentWindowControl owner)
            {
                this.owner = owner;
                Text = owner.Text;
                ShowInTaskbar = false;
                owner.TextChanged += delegate { Text = owner.Text; };
            }

            protected override void OnActivated(System.EventArgs e)
            {
                base.OnActivated(e);
                owner.Activate();
            }

            protected override void OnLoad(System.EventArgs e)
            {
                base.OnLoad(e);
            }

            protected override void OnResize(System.EventArgs e)
            {
                base.OnResize(e);
            }

            /// <summary>
            /// Closing arrives here as a cancellable event, so setting Cancel keeps the window
            /// open: closing the form closes its document window.
            /// </summary>
            protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
            {
                base.OnClosing(e);
                closing = true;
                if (!e.Cancel)
                {
                    e.Cancel = !owner.Close();
                }
                closing = false;
            }

            /// <summary>
            /// Closes the form after its document window closed, unless the form is closing
            /// already.
            /// </summary>
            public void CloseHost()
            {
                if (!closing)
                {
                    Close();
                }
            }

            protected override bool ProcessCmdKey(ref System.Windows.Forms.Message message, System.Windows.Forms.Keys keyData)
            {
                return base.ProcessCmdKey(ref message, keyData);
            }
        }
    }
}
