using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Robur.Notes;

namespace Elvora.Robur.Controls
{
    /// <summary>
    /// Class that views and updates Notes: the notes page, whose script reaches the notes through
    /// NotesService. The page's address is the user settings string NotesPage; without it no
    /// page is loaded.
    /// </summary>
    [ComVisible(true)]
    public class NotesControl : WebBrowser
    {
        /// <summary>The user settings string that holds the notes page's address.</summary>
        public const string PageSetting = "NotesPage";

        private string selectedId;

        /// <summary>
        /// Constructor
        /// </summary>
        public NotesControl()
        {
            // Subscribed in the constructor, so every navigation, including RefreshNotes, raises
            // it.
            DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(DocumentCompletedEventHandler);
            ObjectForScripting = NotesService.Instance;
            NotesService.Instance.NoteSelected += SelectNote;
        }
        /// <summary>
        /// Refreshes notes
        /// </summary>
        public void RefreshNotes()
        {
            // Populates a url
            string address;
            if (RootDataSave.Current.TryGetString(PageSetting, out address))
            {
                this.Url = new Uri(address);
            }
        }

        /// <summary>Shows the note selected on the page, through its script's selectNote.</summary>
        public void SelectNote(string id)
        {
            selectedId = id;
            if (Document != null)
            {
                Document.InvokeScript("selectNote", new object[] { id });
            }
        }

        /// <summary>A page loaded again shows the note selected before.</summary>
        private void DocumentCompletedEventHandler(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (selectedId != null)
            {
                SelectNote(selectedId);
            }
        }
    }
}
