namespace Cad.Windows
{
    using App.Geometry;
    using App.Tabs;
    using bx;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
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

        [MethodImpl(MethodImplOptions.NoInlining)]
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
        /// The view of the window's drawing, filling the window.
        /// </summary>
        public CadView CadView
        {
            get => cadView;
            set
            {
                cadView = value;
                cadView.Dock = DockStyle.Fill;
                Controls.Add(cadView);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref System.Windows.Forms.Message message)
        {
            base.WndProc(ref message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentTabStrip GetDocument() => 
            document;

        /// <summary>
        /// Brings the window to the front of its container; it becomes the active document.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate()
        {
            BringToFront();
            Elvora.Robur.Environment.Environment.App.OnActiveDocumentChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Maximize()
        {
        }

        public string ClassUID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                null;
        }

        /// <summary>
        /// Overload that takes the closing arguments from the host form. Subclasses may override it
        /// to take part in closing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Close(System.Windows.Forms.FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Closes the window and returns whether the close went ahead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Close()
        {
            return true;
        }

        /// <summary>
        /// Whether the Close button is offered. This relates to the SC_CLOSE system menu item,
        /// which EnableMenuItem can disable.
        /// </summary>
        public bool CloseButton
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public System.Drawing.Icon Icon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                null;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public event EventHandler Closed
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

        public event FormClosingEventHandler FormClosing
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
        /// Explicit implementation, so the Load event is reached only through IDocumentWindow.
        /// </summary>
        event EventHandler Elvora.ApplicationPlatform.IDocumentWindow.Load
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

        public Project Project
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                project;
        }

        public ITransactionManager TransactionManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                undoManager;
        }

        public string UID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                identifier;
        }

        /// <summary>
        /// The window in front of its container is the active one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetIsActive() => 
            Parent != null && Parent.Controls.GetChildIndex(this) == 0;

        /// <summary>
        /// Hidden from the property grid, because this is runtime state and not a design-time
        /// setting.
        /// </summary>
        [Browsable(false)]
        public bool IsInspectorHidden
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public virtual TransactionManager OwnerTransactionManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                undoManager;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnClosed(System.EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AttachEngine(Elvora.FoundationClasses.Diesel.DieselEngine engine)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<PluginToolStrip> GetToolbarItems() => 
            null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Windows.Forms.ToolStripPanel GetTopPanel() => 
            null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Windows.Forms.ToolStripPanel GetBottomPanel() => 
            null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Windows.Forms.ToolStripPanel GetLeftPanel() => 
            null;

        /// <summary>
        /// Gives the default objects for the property inspector. The out parameter reports how they
        /// are to be selected, and the base version returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual System.Collections.IEnumerable GetDefaultProperty(out SelectMode mode)
        {
            mode = default(SelectMode);
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Raises the load-completed notification once the document has finished loading.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnLoadCompleted(System.EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransactionManager GetUndoManager() => 
            undoManager;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUndoManager(TransactionManager value)
        {
            undoManager = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetLayout()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveLayout()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetIsMaximized() => 
            true;

        /// <summary>
        /// The form that hosts this control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Windows.Forms.Form GetHostForm() => 
            null;

        /// <summary>
        /// The dock position is reported as a plain int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetDockPosition() => 
            0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetZOrder() => 
            0;

        /// <summary>
        /// Form that hosts the owning DocumentWindowControl. It passes activation, load, resize,
        /// closing and command keys on to that owner.
        /// </summary>
        private class HostForm : System.Windows.Forms.Form
        {
            private DocumentWindowControl owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public HostForm(DocumentWindowControl owner)
            {
                this.owner = owner;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnActivated(System.EventArgs e)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnLoad(System.EventArgs e)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnResize(System.EventArgs e)
            {
            }

            /// <summary>
            /// Closing arrives here as a cancellable event, so setting Cancel keeps the window
            /// open.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
            {
            }

            /// <summary>
            /// Returning true marks the key as handled, so it is not passed on to any further
            /// processing.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override bool ProcessCmdKey(ref System.Windows.Forms.Message message, System.Windows.Forms.Keys keyData)
            {
                return true;
            }
        }
    }
}
