using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elvora.Cad.View;
using Elvora.Robur.Controls;
using Elvora.Robur.Environment;
using Elvora.Robur.Properties;
using ObjectInspectors;
using Env = Elvora.Robur.Environment.Environment;

namespace Shell
{
    /// <summary>
    /// The tool windows of the active drawing: History, Layers, Object inspector and Errors, each shown as
    /// a tab of an area at the main window's right or bottom side from the View menu, and the
    /// drawing view's orientation dialog.
    /// </summary>
    internal class DrawingPanels
    {
        private readonly TabControl side = new TabControl { Dock = DockStyle.Right, Width = 320, Visible = false };
        private readonly TabControl bottom = new TabControl { Dock = DockStyle.Bottom, Height = 180, Visible = false };
        private readonly HashSet<CadView> views = new HashSet<CadView>();
        private HistoryForm history;
        private LayerVisibilityForm layers;
        private ObjectInspectorPanel inspector;
        private ErrorsListener errors;

        public DrawingPanels(MainFormHost form)
        {
            int index = form.Controls.GetChildIndex(form.DocumentArea) + 1;
            form.Controls.Add(bottom);
            form.Controls.SetChildIndex(bottom, index);
            form.Controls.Add(side);
            form.Controls.SetChildIndex(side, index);

            form.ViewMenu.DropDownItems.Add(Resources.sHistory, null, delegate { Show(side, Resources.sHistory, History); });
            form.ViewMenu.DropDownItems.Add("Layers", null, delegate { Show(side, "Layers", Layers); });
            form.ViewMenu.DropDownItems.Add("Object inspector", null, delegate { Show(side, "Object inspector", InspectorPage); });
            form.ViewMenu.DropDownItems.Add("Errors", null, delegate { Show(bottom, "Errors", Errors); });
            form.ViewMenu.DropDownItems.Add("Orientation...", null, delegate
            {
                CadView view = Env.App.ActiveDocument as CadView;
                if (view != null)
                    CadViewOrientationDlg.Execute(view);
            });

            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(Resources.sUndo, null, delegate { Env.App.TransactionManager.Undo(); });
            menu.Items.Add("Redo", null, delegate { Env.App.TransactionManager.Redo(); });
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

        /// <summary>The inspector under a strip whose buttons walk its history of selections.</summary>
        private Control InspectorPage
        {
            get
            {
                if (Inspector.Parent != null)
                    return Inspector.Parent;
                Panel page = new Panel();
                ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
                strip.Items.Add("Back", null, delegate { if (Inspector.GetScrollOffset() > 0) Inspector.SetScrollOffset(Inspector.GetScrollOffset() - 1); });
                strip.Items.Add("Forward", null, delegate { if (Inspector.GetScrollOffset() < Inspector.GetRowCount() - 1) Inspector.SetScrollOffset(Inspector.GetScrollOffset() + 1); });
                Inspector.Dock = DockStyle.Fill;
                page.Controls.Add(Inspector);
                page.Controls.Add(strip);
                return page;
            }
        }

        private static void Show(TabControl area, string title, Control panel)
        {
            TabPage page = area.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Controls.Contains(panel));
            if (page == null)
            {
                page = new TabPage(title);
                panel.Dock = DockStyle.Fill;
                page.Controls.Add(panel);
                area.TabPages.Add(page);
            }

            area.Visible = true;
            area.SelectedTab = page;
        }

        /// <summary>
        /// The selection of each drawing shown goes to the inspector; the layer tree is read again.
        /// </summary>
        private void OnActiveDocumentChanged()
        {
            CadView view = Env.App.ActiveDocument as CadView;
            if (view != null && views.Add(view))
                view.SelectionChanged += delegate { Inspector.SetSource(view.Selection); };
            if (history != null)
                history.Invalidate();
            if (layers != null)
                layers.RefreshView();
        }
    }
}
