using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cad.Windows;
using Elvora.Cad.View;
using Elvora.Robur.UI;
using Xunit;
using Env = Elvora.Robur.Environment.Environment;

namespace Program.Tests
{
    /// <summary>The main window's frame: document tabs, page tabs, tool windows and their layout.</summary>
    public class FrameTests
    {
        private static DocumentTabs Tabs
        {
            get { return TestApp.Form.Documents.GetTabs(); }
        }

        /// <summary>Clicks the tab bar where the window's tab is, with the button given.</summary>
        internal static void ClickTab(DocumentWindowControl window, MouseButtons button)
        {
            TestApp.Run(() =>
            {
                MethodInfo hit = typeof(DocumentTabs).GetMethod("GetDocumentAtPoint", BindingFlags.Instance | BindingFlags.NonPublic);
                for (int x = 0; x < Tabs.Width; x++)
                {
                    object[] args = { new System.Drawing.Point(x, Tabs.Height / 2), 0 };
                    if (hit.Invoke(Tabs, args) == window && (int)args[1] == 0)
                    {
                        typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(Tabs, new object[] { new MouseEventArgs(button, 1, x + 2, Tabs.Height / 2, 0) });
                        return;
                    }
                }
                Assert.True(false, "no tab for " + window.Text);
            });
        }

        /// <summary>Opens the tab menu of the window and clicks its item with the text.</summary>
        internal static void TabMenu(DocumentWindowControl window, string text)
        {
            ClickTab(window, MouseButtons.Right);
            TestApp.Run(() =>
            {
                ContextMenuStrip menu = (ContextMenuStrip)typeof(DocumentTabs).GetField("m_ContextMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Tabs);
                menu.Items.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick();
                menu.Close();
            });
        }

        internal static DocumentWindowControl WindowOf(CadView view)
        {
            return (DocumentWindowControl)view.Parent;
        }

        [Fact]
        public void TabsActivateDetachOrganizeAndCloseTheirWindows()
        {
            CadView first = DrawingTests.OpenRoom(), second = DrawingTests.OpenRoom();
            DocumentWindowControl one = WindowOf(first), two = WindowOf(second);

            ClickTab(one, MouseButtons.Left);
            object active = TestApp.Run(() => Env.App.ActiveDocument);
            bool shown = TestApp.Run(() => one.Visible && !two.Visible);
            TabMenu(one, "Detach window");
            Form detached = TestApp.Run(() => one.FindForm());
            ClickTab(two, MouseButtons.Left);
            bool bothShown = TestApp.Run(() => one.Visible && two.Visible && Env.App.ActiveDocument == second);
            TabMenu(two, "Organize Windows");
            bool back = TestApp.Run(() => one.Parent == two.Parent && !detached.Visible);
            TabMenu(one, "Close");

            Assert.Same(first, active);
            Assert.True(shown);
            Assert.NotSame(TestApp.Form, detached);
            Assert.True(bothShown);
            Assert.True(back);
            Assert.True(TestApp.Run(() => one.IsDisposed && Env.App.Project.ActiveDocument == two));
            Assert.False(TestApp.Run(() => TestApp.Form.Documents.GetActiveDocument().GetDocuments.Contains(one)));
        }
    }
}
