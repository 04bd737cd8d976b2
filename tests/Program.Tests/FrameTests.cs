/*
 * Tests the main window's frame through its private hit tests and mouse handlers. ClickTab scans
 * the document tab bar for a window's tab and clicks it, and TabMenu opens and picks from the
 * tab's context menu; ClickArea and TabOf do the same for docking areas and their caption buttons.
 * The tests open drawings through DrawingTests, record each state as they go and assert at the
 * end. Restarting saves and restores the global environment, application and host around tests
 * that create more main forms, which the layout test closes and restarts to check the saved tool
 * window layout.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cad.Pages;
using Cad.Windows;
using Elvora.Cad.View;
using Elvora.Robur.UI;
using Elvora.Robur.UserSettings;
using Xunit;
using Env = Elvora.Robur.Environment.Environment;

namespace Program.Tests
{
    /// <summary>The main window's frame: document tabs, page tabs, tool windows and their layout.</summary>
    public class FrameTests
    {
        private static DocumentTabs Tabs
        {
            // Fetched anew on each use from the window's document area.
            get { return TestApp.Form.Documents.GetTabs(); }
        }

        /// <summary>Clicks the tab bar where the window's tab is, with the button given.</summary>
        internal static void ClickTab(DocumentWindowControl window, MouseButtons button)
        {
            TestApp.Run(() =>
            {
                // A private hit test whose second argument is written back by the call.
                MethodInfo hit = typeof(DocumentTabs).GetMethod("GetDocumentAtPoint", BindingFlags.Instance | BindingFlags.NonPublic);
                // Walks the bar's middle row from the left until a point hits this window with
                // that written-back value at zero.
                for (int x = 0; x < Tabs.Width; x++)
                {
                    object[] args = { new System.Drawing.Point(x, Tabs.Height / 2), 0 };
                    if (hit.Invoke(Tabs, args) == window && (int)args[1] == 0)
                    {
                        // Clicks two pixels to the right of the first matching column.
                        typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(Tabs, new object[] { new MouseEventArgs(button, 1, x + 2, Tabs.Height / 2, 0) });
                        return;
                    }
                }
                // Reached only when no column hits the window's tab.
                Assert.True(false, "no tab for " + window.Text);
            });
        }

        /// <summary>Opens the tab menu of the window and clicks its item with the text.</summary>
        internal static void TabMenu(DocumentWindowControl window, string text)
        {
            ClickTab(window, MouseButtons.Right);
            ToolStripItem item = TestApp.Run(() =>
            {
                // The tab bar's private menu, opened by the right click, is closed before its item
                // is used.
                ContextMenuStrip menu = (ContextMenuStrip)typeof(DocumentTabs).GetField("m_ContextMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Tabs);
                menu.Close();
                return menu.Items.Cast<ToolStripItem>().First(i => i.Text == text);
            });
            // Queued with BeginInvoke so that an item which opens a modal dialog does not hold up
            // the test thread.
            TestApp.Form.BeginInvoke(new System.Action(item.PerformClick));
            TestApp.Run(() => { });
        }

        /// <summary>Clicks the docking area at the tab of the window, or at one of its caption's buttons.</summary>
        private static void ClickArea(Docking.DockingArea area, string windowOrButton, MouseButtons button = MouseButtons.Left)
        {
            TestApp.Run(() =>
            {
                System.Drawing.Point at = System.Drawing.Point.Empty;
                // A name such as HideButtonBounds matches a private Rectangle property and is
                // clicked at its centre; any other name is taken as a window title.
                PropertyInfo bounds = typeof(Docking.DockingArea).GetProperty(windowOrButton, BindingFlags.Instance | BindingFlags.NonPublic);
                if (bounds != null)
                {
                    System.Drawing.Rectangle r = (System.Drawing.Rectangle)bounds.GetValue(area);
                    at = new System.Drawing.Point(r.X + r.Width / 2, r.Y + r.Height / 2);
                }
                else
                {
                    // When no tab has the title, this is Point.Empty, the area's top-left corner.
                    at = TabOf(area, windowOrButton);
                }
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(area, new object[] { new MouseEventArgs(button, 1, at.X, at.Y, 0) });
            });
        }

        /// <summary>A point of the tab of the window of the title in the docking area; empty when it has none. On the UI thread.</summary>
        internal static System.Drawing.Point TabOf(Docking.DockingArea area, string title)
        {
            // The GetTab overload is chosen by its Point parameter. The area is sampled on a
            // 4-pixel grid, and the first hit is returned two pixels inside it.
            MethodInfo tab = typeof(Docking.DockingArea).GetMethod("GetTab", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(System.Drawing.Point) }, null);
            for (int y = 0; y < area.Height; y += 4)
                for (int x = 0; x < area.Width; x += 4)
                    if (tab.Invoke(area, new object[] { new System.Drawing.Point(x, y) }) is DockWindows.WindowEntry w && w.Title == title)
                        return new System.Drawing.Point(x + 2, y + 2);
            return System.Drawing.Point.Empty;
        }

        internal static DocumentWindowControl WindowOf(CadView view)
        {
            // A drawing's view sits directly in its document window.
            return (DocumentWindowControl)view.Parent;
        }

        /// <summary>Runs the test, which starts main windows of its own, and gives the running program its environment back after.</summary>
        internal static void Restarting(System.Action test)
        {
            // Saved before the test, since new main windows replace these globals; the finally
            // block puts them back even when the test fails.
            object environment = Elvora.ApplicationPlatform.Core.Environment.CurrentEnvironment, app = Env.App, host = Elvora.ApplicationPlatform.ApplicationHost.Current;
            try
            {
                test();
            }
            finally
            {
                Elvora.ApplicationPlatform.Core.Environment.CurrentEnvironment = (Elvora.ApplicationPlatform.Core.Environment)environment;
                Env.App = (Elvora.Robur.Environment.RoburApplication)app;
                Elvora.ApplicationPlatform.ApplicationHost.Current = (Elvora.ApplicationPlatform.ApplicationHost)host;
            }
        }

        [Fact]
        public void TabsActivateDetachOrganizeAndCloseTheirWindows()
        {
            // Two drawings, each in its own window in the document area.
            CadView first = DrawingTests.OpenRoom(), second = DrawingTests.OpenRoom();
            DocumentWindowControl one = WindowOf(first), two = WindowOf(second);

            ClickTab(one, MouseButtons.Left);
            object active = TestApp.Run(() => Env.App.ActiveDocument);
            bool shown = TestApp.Run(() => one.Visible && !two.Visible);
            // Detach moves one to a form of its own, so both show once two is activated.
            TabMenu(one, "Detach window");
            Form detached = TestApp.Run(() => one.FindForm());
            ClickTab(two, MouseButtons.Left);
            bool bothShown = TestApp.Run(() => one.Visible && two.Visible && Env.App.ActiveDocument == second);
            // Organize Windows brings one back beside two and hides the detached form.
            TabMenu(two, "Organize Windows");
            bool back = TestApp.Run(() => one.Parent == two.Parent && !detached.Visible);
            // Closing one disposes it and leaves two as the project's active document.
            TabMenu(one, "Close");

            Assert.Same(first, active);
            Assert.True(shown);
            Assert.NotSame(TestApp.Form, detached);
            Assert.True(bothShown);
            Assert.True(back);
            Assert.True(TestApp.Run(() => one.IsDisposed && Env.App.Project.ActiveDocument == two));
            Assert.False(TestApp.Run(() => TestApp.Form.Documents.GetActiveDocument().Documents.Contains(one)));
        }

        [Fact]
        public void PageMenuRenamesEditsAndClosesOthersOrAllButAPageThatRefuses()
        {
            DocumentWindowControl[] pages = new[] { DrawingTests.OpenRoom(), DrawingTests.OpenRoom(), DrawingTests.OpenRoom() }.Select(WindowOf).ToArray();
            // Each page window's Tag holds its frame; the frame of pages[2] cancels its Closing.
            PageWindowFrame refusing = (PageWindowFrame)pages[2].Tag;
            System.ComponentModel.CancelEventHandler refuse = (sender, e) => e.Cancel = true;
            refusing.Closing += refuse;

            TabMenu(pages[1], "Rename");
            InputNameDialog dlg = TestApp.WaitForForm<InputNameDialog>();
            DialogTests.Type(dlg, "tbValue", "Ground floor");
            DialogTests.Press(dlg, "OkAction");
            TestApp.WaitFor(() => TestApp.Run(() => dlg.Visible) ? null : dlg);
            // Close others, on the renamed page, leaves that page and the refusing one.
            TabMenu(pages[1], "Close others");
            string[] left = TestApp.Run(() => TestApp.Form.Documents.GetActiveDocument().Documents.Select(w => w.Text).ToArray());
            int count = TestApp.Run(() => refusing.CountPages());
            // Edit on the refusing page; its frame then reports index 1 as active, and its view
            // becomes the active document.
            TabMenu(pages[2], "Edit");
            int edited = TestApp.Run(() => refusing.GetActiveIndex());
            object active = TestApp.Run(() => Env.App.ActiveDocument);
            // The refusal is removed so that Close all empties the area and leaves no active
            // document.
            refusing.Closing -= refuse;
            TabMenu(pages[1], "Close all");

            Assert.Equal(new[] { "Ground floor", pages[2].Text }, left);
            Assert.Equal(2, count);
            Assert.Equal(1, edited);
            Assert.Same(pages[2].CadView, active);
            Assert.True(pages[0].IsDisposed);
            Assert.Empty(TestApp.Run(() => TestApp.Form.Documents.GetActiveDocument().Documents.ToArray()));
            Assert.Null(TestApp.Run(() => Env.App.ActiveDocument));
        }

        [Fact]
        public void ToolWindowsSwitchByTabFoldWhenAutoHiddenStayWhenPinnedCloseAndMove()
        {
            Docking.DockingArea right = TestApp.Form.Windows.GetArea(ToolWindowDocking.Right), bottom = TestApp.Form.Windows.GetArea(ToolWindowDocking.Bottom);
            Control history = TestApp.Form.Panels.History, layers = TestApp.Form.Panels.Layers;
            // Which of History (H) and Layers (L) are visible, and whether the right area is wider
            // than 200 pixels (open) or not (folded).
            System.Func<string> seen = () => TestApp.Run(() => (history.Visible ? "H" : "-") + (layers.Visible ? "L" : "-") + (right.Width > 200 ? " open" : " folded"));
            // Both go to the right area; Layers, shown last, is the one in front.
            TestApp.Run(() => { TestApp.Menu("View", "History").PerformClick(); TestApp.Menu("View", "Layers").PerformClick(); });

            string opened = seen();
            // The expected trace: clicking History shows it, the hide button folds the area, and
            // clicking the Layers tab unfolds it. Opening a drawing folds it again. Clicking
            // Layers and then the hide button pins it, so the next drawing leaves it open. The
            // close button closes Layers, and History shows.
            ClickArea(right, "History");
            string switched = seen();
            ClickArea(right, "HideButtonBounds");
            string autoHidden = seen();
            ClickArea(right, "Layers");
            string unfolded = seen();
            DrawingTests.OpenRoom();
            string foldedByWork = seen();
            ClickArea(right, "Layers");
            ClickArea(right, "HideButtonBounds");
            DrawingTests.OpenRoom();
            string pinned = seen();
            ClickArea(right, "CloseButtonBounds");
            string closed = seen();
            ClickArea(right, "History", MouseButtons.Right);
            // The submenu of the second context menu item moves History to the bottom area.
            TestApp.Run(() => ((ToolStripMenuItem)right.ContextMenu.Items[1]).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Bottom").PerformClick());

            Assert.Equal(new[] { "-L open", "H- open", "-- folded", "-L open", "-- folded", "-L open", "H- open" }, new[] { opened, switched, autoHidden, unfolded, foldedByWork, pinned, closed });
            Assert.True(TestApp.Run(() => history.Parent == bottom && history.Visible && TestApp.Form.Windows["History"].DockingFrame == ToolWindowDocking.Bottom));
            // Puts History back on the right and activates Layers for the tests that follow.
            TestApp.Run(() => { TestApp.Form.Windows["History"].DockingFrame = ToolWindowDocking.Right; TestApp.Form.Windows["Layers"].Activate(null); });
        }

        [Fact]
        public void ClosingKeepsTheToolWindowsLayoutAndTheNextStartBringsItBack()
        {
            // Creates and shows another main form, first setting whether its layout is saved
            // automatically.
            System.Func<bool, Shell.MainFormHost> start = autoSave => TestApp.Run(() =>
            {
                Shell.MainFormHost started = ApplicationHost.HostApplication.CreateMainForm(null);
                Elvora.ApplicationPlatform.UserSettings.RootDataSave.Current.GetPart<Settings.UserLayoutSettings>("Layout").IsAutoSave = autoSave;
                started.Show();
                return started;
            });
            // Closes the form, then saves the settings that the next start reads.
            System.Action<Shell.MainFormHost> exit = f => TestApp.Run(() => { f.Close(); Elvora.ApplicationPlatform.UserSettings.RootDataSave.Current.Save(); });
            // Each tool window's key with its dock side, or - when hidden, followed by open or
            // fold for the left, right and bottom areas.
            System.Func<Shell.MainFormHost, string> layout = f => TestApp.Run(() => string.Join(" ", f.Windows.Windows.Select(w => w.Key + ":" + (w.Value.IsVisible ? w.Value.DockingFrame.ToString() : "-")))
                + " " + string.Join(" ", new[] { ToolWindowDocking.Left, ToolWindowDocking.Right, ToolWindowDocking.Bottom }.Select(d => f.Windows.GetArea(d).IsAutoHide ? "fold" : "open")));
            Restarting(() =>
            {
                Shell.MainFormHost first = start(true);
                TestApp.Run(() => { first.ViewMenu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Layers").PerformClick(); first.ViewMenu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "History").PerformClick(); });
                Docking.DockingArea right = first.Windows.GetArea(ToolWindowDocking.Right);
                // Layers moves to the left area; the hide button then folds the right area, where
                // History stays.
                ClickArea(right, "Layers", MouseButtons.Right);
                TestApp.Run(() => ((ToolStripMenuItem)right.ContextMenu.Items[1]).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Left").PerformClick());
                ClickArea(right, "HideButtonBounds");
                string left = layout(first);
                exit(first);

                // Started without auto-save, this form brings back the closed layout. Hiding
                // History here is not saved, so the last start still shows it.
                Shell.MainFormHost next = start(false);
                string restored = layout(next);
                TestApp.Run(() => next.Windows["History"].IsVisible = false);
                exit(next);
                Shell.MainFormHost last = start(true);
                string unsaved = layout(last);
                exit(last);

                Assert.Equal("CommandLineView:- ProjectExplorer:- History:Right Layers:Left ObjectInspector:- EventLog:- Notes:- open fold open", left);
                Assert.Equal(left, restored);
                Assert.Equal(left, unsaved);
            });
        }
    }
}
