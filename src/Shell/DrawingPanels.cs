/*
 * Builds the tool windows of the active drawing and keeps them in step with it. The constructor
 * gives the main window's manager a creator for each window that reads a lazy property, so a panel
 * is made only when it is first shown or read. It also adds View menu items. When the active
 * document changes, each newly seen drawing view is wired once to the inspector and given a note
 * layer. The notes service then takes that view's notes, and panels that already exist refresh.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonWindows;
using Elvora.Cad.View;
using Elvora.Robur.Controls;
using Elvora.Robur.Environment;
using Elvora.Robur.Notes;
using Elvora.Robur.Properties;
using ObjectInspectors;
using ToolWindows;
using Elvora.Robur.UI;
using Env = Elvora.Robur.Environment.Environment;

namespace Shell
{
    /// <summary>
    /// The tool windows of the active drawing: History, Layers, Object inspector and Errors, each
    /// docked at the main window's right or bottom side and shown from the View menu, and the
    /// drawing view's orientation dialog.
    /// </summary>
    internal class DrawingPanels
    {
        private readonly CommonWindowManager windows;
        private readonly HashSet<CadView> views = new HashSet<CadView>();
        private HistoryForm history;
        private LayerVisibilityForm layers;
        private ObjectInspectorPanel inspector;
        private ErrorsListener errors;
        private NotesControl notes;

        public DrawingPanels(MainFormHost form)
        {
            windows = form.Windows;
            // Each creator reads a property below, so the manager's first request builds the panel
            // and later requests get the same instance.
            windows.Add("History", new ToolWindowInfo { Title = Resources.sHistory, Create = () => History }, ToolWindowDocking.Right);
            windows.Add("Layers", new ToolWindowInfo { Title = "Layers", Create = () => Layers }, ToolWindowDocking.Right);
            windows.Add("ObjectInspector", new ToolWindowInfo { Title = "Object inspector", Create = () => InspectorPage }, ToolWindowDocking.Right);
            windows.Add("EventLog", new ToolWindowInfo { Title = "Errors", Create = () => Errors }, ToolWindowDocking.Bottom);
            windows.Add("Notes", new ToolWindowInfo { Title = "Notes", Create = () => Notes }, ToolWindowDocking.Right);
            // Every window the manager holds by now gets a View item, not only the five added
            // above.
            foreach (ICommonWindow window in windows.Windows.Values)
            {
                // A local copy per pass keeps each item's handler bound to its own window.
                ICommonWindow shown = window;
                form.ViewMenu.DropDownItems.Add(window.Title, null, delegate { shown.Activate(null); });
            }
            form.ViewMenu.DropDownItems.Add("Orientation...", null, delegate
            {
                CadView view = Env.App.ActiveDocument as CadView;
                if (view != null)
                    CadViewOrientationDlg.Execute(view);
            });

            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(Resources.sUndo, null, delegate { Env.App.TransactionManager.Undo(); });
            menu.Items.Add("Redo", null, delegate { Env.App.TransactionManager.Redo(); });
            // Undo and Redo of the transaction manager become the application's menu kept under
            // "History".
            Env.App.Menus["History"] = new AppMenu(menu);
            Env.App.ActiveDocumentChanged += delegate { OnActiveDocumentChanged(); };
        }

        public HistoryForm History
        {
            get { return history ?? (history = new HistoryForm()); }
        }

        public LayerVisibilityForm Layers
        {
            get { return layers ?? (layers = new LayerVisibilityForm()); }
        }

        public ObjectInspectorPanel Inspector
        {
            get { return inspector ?? (inspector = new ObjectInspectorPanel()); }
        }

        public ErrorsListener Errors
        {
            get { return errors ?? (errors = new ErrorsListener(ErrorsListener.TaskLogListener.Primary)); }
        }

        /// <summary>The notes page, loaded when it is first shown.</summary>
        public NotesControl Notes
        {
            get
            {
                if (notes == null)
                {
                    notes = new NotesControl();
                    notes.RefreshNotes();
                }
                return notes;
            }
        }

        /// <summary>The inspector under a strip whose buttons walk its history of selections.</summary>
        private Control InspectorPage
        {
            get
            {
                // A parent means the page was built before; returning it keeps a single page and
                // strip around the one inspector.
                if (Inspector.Parent != null)
                    return Inspector.Parent;
                Panel page = new Panel();
                ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
                // Back and Forward move only while the new index stays from 0 to the history count
                // minus one; with a count of 3 at index 2, Forward does nothing.
                strip.Items.Add("Back", null, delegate { if (Inspector.GetSelectedIndex() > 0) Inspector.SetSelectedIndex(Inspector.GetSelectedIndex() - 1); });
                strip.Items.Add("Forward", null, delegate { if (Inspector.GetSelectedIndex() < Inspector.GetHistoryCount() - 1) Inspector.SetSelectedIndex(Inspector.GetSelectedIndex() + 1); });
                Inspector.Dock = DockStyle.Fill;
                page.Controls.Add(Inspector);
                // The strip is added after the filled inspector, so it takes the top edge and the
                // inspector fills the rest instead of covering the strip.
                page.Controls.Add(strip);
                return page;
            }
        }

        /// <summary>
        /// The selection of each drawing shown goes to the inspector; the layer tree is read again;
        /// the areas that auto-hide fold.
        /// </summary>
        private void OnActiveDocumentChanged()
        {
            windows.OnDieselStarting();
            CadView view = Env.App.ActiveDocument as CadView;
            // Each drawing's view draws its notes through a note layer; the notes service and page hold the active one's.
            if (view != null && views.Add(view))
            {
                view.SelectionChanged += delegate { Inspector.SetSource(view.Selection); };
                view.Layers.Add(new NoteLayer());
            }
            // First finds the layer added when the view was first seen; with no drawing active the
            // service is given null.
            NotesService.Instance.SwapNotes(view == null ? null : view.Layers.OfType<NoteLayer>().First().Notes);
            // Only panels already made refresh; reading the properties here would create them.
            if (notes != null)
                notes.RefreshNotes();
            if (history != null)
                history.Invalidate();
            if (layers != null)
                layers.RefreshView();
        }
    }
}
