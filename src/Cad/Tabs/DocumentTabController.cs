using System;
using System.Collections.Generic;
using System.Windows.Forms;
using App.Tabs;

namespace Cad.Tabs
{
    /// <summary>
    /// Keeps track of the open document tabs and the active one.
    /// </summary>
    internal class DocumentTabController
    {
        /// <summary>
        /// Control that the tab strip is placed in.
        /// </summary>
        private Control hostControl;
        private Elvora.Robur.UI.DocumentTabs tabs;
        /// <summary>
        /// The open documents, with activeDocument holding the one currently shown.
        /// </summary>
        private List<DocumentTabStrip> documents;
        private DocumentTabStrip activeDocument;
        private EventHandler activeDocumentChanged;
        private EventHandler documentsChanged;

        /// <summary>
        /// Puts the tab bar at the top of the host control and starts with one tab group.
        /// </summary>
        public DocumentTabController(Control hostControl)
        {
            this.hostControl = hostControl;
            documents = new List<DocumentTabStrip>();
            tabs = new Elvora.Robur.UI.DocumentTabs(this);
            tabs.Dock = DockStyle.Top;
            hostControl.Controls.Add(tabs);
            SetActiveDocument(new DocumentTabStrip(this));
        }

        public Control GetHostControl()
        {
            return hostControl;
        }

        public Elvora.Robur.UI.DocumentTabs GetTabs()
        {
            return tabs;
        }

        public DocumentTabStrip GetFirstDocument()
        {
            return documents.Count > 0 ? documents[0] : null;
        }

        /// <summary>
        /// Used to check a document before it is made active.
        /// </summary>
        public bool ContainsDocument(DocumentTabStrip document)
        {
            return documents.Contains(document);
        }

        public IEnumerable<DocumentTabStrip> GetDocuments()
        {
            return documents;
        }

        public DocumentTabStrip GetActiveDocument()
        {
            return activeDocument;
        }

        /// <summary>
        /// Changes the active document. ActiveDocumentChanged is raised through
        /// OnActiveDocumentChanged. A group not yet known is added first, which raises
        /// DocumentsChanged.
        /// </summary>
        public void SetActiveDocument(DocumentTabStrip document)
        {
            if (!ContainsDocument(document))
            {
                documents.Add(document);
                if (documentsChanged != null)
                {
                    documentsChanged(this, EventArgs.Empty);
                }
            }
            if (activeDocument != document)
            {
                activeDocument = document;
                OnActiveDocumentChanged(EventArgs.Empty);
            }
        }

        public event EventHandler ActiveDocumentChanged
        {
            add
            {
                activeDocumentChanged += value;
            }
            remove
            {
                activeDocumentChanged -= value;
            }
        }

        public void OnActiveDocumentChanged(EventArgs e)
        {
            if (activeDocumentChanged != null)
            {
                activeDocumentChanged(this, e);
            }
        }

        public event EventHandler DocumentsChanged
        {
            add
            {
                documentsChanged += value;
            }
            remove
            {
                documentsChanged -= value;
            }
        }

        /// <summary>
        /// Handler for the tab control's selection change. It keeps the active document in step
        /// with the tab the user picked; the sender is the picked document window.
        /// </summary>
        public void HandleTabChanged(object sender, EventArgs e)
        {
            Cad.Windows.DocumentWindowControl window = (Cad.Windows.DocumentWindowControl)sender;
            SetActiveDocument(window.GetDocument());
            window.Activate();
        }
    }
}
