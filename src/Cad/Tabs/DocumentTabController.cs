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

        public DocumentTabController(Control hostControl)
        {
        }

        public Control GetHostControl()
        {
            return null;
        }

        public Elvora.Robur.UI.DocumentTabs GetTabs()
        {
            return null;
        }

        public DocumentTabStrip GetFirstDocument()
        {
            return null;
        }

        /// <summary>
        /// Used to check a document before it is made active.
        /// </summary>
        public bool ContainsDocument(DocumentTabStrip document)
        {
            return true;
        }

        public IEnumerable<DocumentTabStrip> GetDocuments()
        {
            return null;
        }

        public DocumentTabStrip GetActiveDocument()
        {
            return null;
        }

        /// <summary>
        /// Changes the active document. ActiveDocumentChanged is raised through
        /// OnActiveDocumentChanged.
        /// </summary>
        public void SetActiveDocument(DocumentTabStrip document)
        {
        }

        public event EventHandler ActiveDocumentChanged
        {
            add
            {
            }
            remove
            {
            }
        }

        public void OnActiveDocumentChanged(EventArgs e)
        {
        }

        public event EventHandler DocumentsChanged
        {
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// Handler for the tab control's selection change. It keeps the active document in step
        /// with the tab the user picked.
        /// </summary>
        public void HandleTabChanged(object sender, EventArgs e)
        {
        }
    }
}
