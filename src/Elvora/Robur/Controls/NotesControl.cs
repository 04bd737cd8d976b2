using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Elvora.Robur.Controls
{
    /// <summary>
    /// Class that views and updates Notes
    /// </summary>
    [ComVisible(true)]
    public class NotesControl : WebBrowser
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NotesControl()
        {
            // Subscribed in the constructor, so every navigation, including RefreshNotes, raises
            // it.
            DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(DocumentCompletedEventHandler);
        }
        /// <summary>
        /// Refreshes notes
        /// </summary>
        public void RefreshNotes()
        {
            // Populates a url
            this.Url = new Uri("https://vendor.example/live/dk/cloud-notification.html");

        }

        public void SelectNote(string id)
        {
        }

        private void DocumentCompletedEventHandler(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }
    }
}
