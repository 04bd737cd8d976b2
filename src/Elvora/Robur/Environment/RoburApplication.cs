/*
 * Wraps an IProjectImp and exposes its active document's CadView, its transaction manager and a
 * registry of menus keyed by name. ActiveDocumentChanged fires only when something calls
 * OnActiveDocumentChanged.
 */
using System;
using System.Collections.Generic;
using Cad.Windows;
using Elvora.ApplicationPlatform;
using Elvora.FoundationClasses.Undo;

namespace Elvora.Robur.Environment
{
    /// <summary>The open project, its active document and the named menus of the application.</summary>
    public class RoburApplication
    {
        /// <summary>
        /// Menus hands out this same dictionary, so callers add and remove menus in it directly.
        /// </summary>
        private readonly Dictionary<string, AppMenu> menus = new Dictionary<string, AppMenu>();

        public RoburApplication(IProjectImp project)
        {
            Project = project;
        }

        public IProjectImp Project { get; set; }

        /// <summary>The CadView of the active document window, or null.</summary>
        public object ActiveDocument
        {
            get
            {
                // An active document that is not a DocumentWindowControl, or no document at all,
                // gives null. A null Project throws here and in TransactionManager.
                DocumentWindowControl window = Project.ActiveDocument as DocumentWindowControl;
                return window != null ? window.CadView : null;
            }
        }

        public ITransactionManager TransactionManager
        {
            get { return Project.TransactionManager; }
        }

        public IDictionary<string, AppMenu> Menus
        {
            get { return menus; }
        }

        public event EventHandler ActiveDocumentChanged;

        public void OnActiveDocumentChanged()
        {
            // Checks for subscribers first, since invoking a null delegate would throw.
            if (ActiveDocumentChanged != null)
                ActiveDocumentChanged(this, EventArgs.Empty);
        }
    }
}
