/*
 * Drives the running application through TestApp, FrameTests and reflection to check which layout
 * state lasts: a layer hidden before exit, a detached window's bounds, a read-only drawing's
 * refusal of edits, tab tooltips in a docking area, and a layout tree written to a settings file
 * and read back. Each UI test opens its own throwaway drawing from WriteRoom and acts on the UI
 * thread through TestApp.Run. It collects results into locals and closes what it opened before it
 * asserts anything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Layouts.Storage;
using Cad.Windows;
using Elvora.Cad.Layer;
using Elvora.Cad.View;
using Elvora.Dwg;
using Elvora.Robur.UI;
using Elvora.Stg;
using Xunit;
using Env = Elvora.Robur.Environment.Environment;

namespace Program.Tests
{
    /// <summary>What the program keeps of a page and a window, closing the project, read-only drawings, tab tooltips.</summary>
    public class LayoutTests
    {
        /// <summary>
        /// Writes a two-layer drawing to a temp file whose name holds a new Guid, so repeated runs
        /// never share a file. The Walls line from 0,0 to 10,0 is the first entity, which the
        /// read-only test reads as Entities[0].
        /// </summary>
        private static string WriteRoom()
        {
            string path = Path.Combine(Path.GetTempPath(), "layout-" + Guid.NewGuid() + ".drw");
            File.WriteAllText(path, "LAYER Walls\nLAYER Notes\nLINE Walls 0 0 10 0\nTEXT Notes 1 1 Hall\n");
            return path;
        }

        /// <summary>
        /// The active document as a CadView, read on the UI thread. The "as" cast gives null when
        /// the active document is of another kind.
        /// </summary>
        private static CadView Active
        {
            get { return TestApp.Run(() => Env.App.ActiveDocument as CadView); }
        }

        [Fact]
        public void ExitClosesTheProjectUnlessAWindowRefusesAndTheNextStartHidesTheLayerHiddenBefore()
        {
            string path = WriteRoom();
            // Each call builds and shows a fresh main form for the same drawing, so the second
            // call can see only what the first session left saved.
            Func<Shell.MainFormHost> start = () => TestApp.Run(() =>
            {
                Shell.MainFormHost started = ApplicationHost.HostApplication.CreateMainForm(path);
                started.Show();
                return started;
            });
            FrameTests.Restarting(() =>
            {
                Shell.MainFormHost first = start();
                DocumentWindowControl window = FrameTests.WindowOf(Active);
                TestApp.Run(() =>
                {
                    // Opens the Layers panel, then unticks the second layer under the tree's root,
                    // which the final assert expects to be Notes.
                    first.ViewMenu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Layers").PerformClick();
                    first.Panels.Layers.Controls.OfType<TreeView>().Single().Nodes[0].Nodes[1].Checked = false;
                });
                // A document window that cancels its own FormClosing must make the main form's
                // Close leave the form shown and the window undisposed. kept records this before
                // the handler is removed.
                FormClosingEventHandler refuse = (sender, e) => e.Cancel = true;
                window.FormClosing += refuse;
                bool kept = TestApp.Run(() => { first.Close(); return first.Visible && !window.IsDisposed; });
                window.FormClosing -= refuse;
                // With the refusal gone the second Close goes through, and the user settings are
                // saved explicitly so the next start can read the hidden layer from them.
                TestApp.Run(() => { first.Close(); Elvora.ApplicationPlatform.UserSettings.RootDataSave.Current.Save(); });

                Shell.MainFormHost next = start();
                // Read while the second session is open, from the layer of the drawing it
                // reopened.
                VisibilityMode notes = Active.Document.GetLayer("Notes").Visibility;
                TestApp.Run(() => next.Close());

                Assert.True(kept);
                Assert.True(window.IsDisposed);
                Assert.Equal(VisibilityMode.Hidden, notes);
            });
        }

        [Fact]
        public void ADetachedWindowComesBackWhereItWasLeftAndClosedInItsTabsItOpensThere()
        {
            string path = WriteRoom();
            // Bounds the detached form is moved to. Both the second detach and the reopen must
            // give exactly these.
            Rectangle left = new Rectangle(150, 120, 420, 300);
            // Opens the drawing on the main form and returns the window of the view that became
            // active.
            Func<DocumentWindowControl> open = () => { TestApp.Run(() => TestApp.Form.OpenDrawing(path)); return FrameTests.WindowOf(Active); };
            // Gives the bounds of the window's own form while it is detached, or Rectangle.Empty
            // while it sits in the main form's tabs.
            Func<DocumentWindowControl, Rectangle> place = w => TestApp.Run(() => w.FindForm() == TestApp.Form ? Rectangle.Empty : w.FindForm().Bounds);

            DocumentWindowControl window = open();
            FrameTests.TabMenu(window, "Detach window");
            TestApp.Run(() => window.FindForm().Bounds = left);
            // Docking the window back and detaching it again must restore left rather than a fresh
            // position.
            FrameTests.TabMenu(window, "Organize Windows");
            FrameTests.TabMenu(window, "Detach window");
            Rectangle again = place(window);
            // Closing the detached form disposes the window, so the next open builds a new window,
            // which must still come back at left.
            TestApp.Run(() => window.FindForm().Close());
            DocumentWindowControl reopened = open();
            Rectangle back = place(reopened);
            // This time the window is docked before it closes, so the third open stays in the tabs
            // and place gives Rectangle.Empty.
            FrameTests.TabMenu(reopened, "Organize Windows");
            FrameTests.TabMenu(reopened, "Close");
            DocumentWindowControl docked = open();
            Rectangle none = place(docked);
            FrameTests.TabMenu(docked, "Close");

            Assert.Equal(left, again);
            Assert.True(window.IsDisposed);
            Assert.Equal(left, back);
            Assert.Equal(Rectangle.Empty, none);
        }

        [Fact]
        public void AReadOnlyDrawingRefusesAnEditAndSaysSo()
        {
            // Opens a fresh room drawing through the project's read-only path. Its view becomes
            // the active one that the test edits below.
            TestApp.Run(() => Env.App.Project.OpenDocumentReadOnly(Elvora.FoundationClasses.URI.Parse(WriteRoom()), false, true));
            CadView view = Active;
            DwgLine line = (DwgLine)view.Document.Entities[0];

            // Sets StartY through TypeDescriptor, the way a property grid edits it. The refusal
            // raises a message, which CloseMessage reads and dismisses.
            TestApp.Run(() => TypeDescriptor.GetProperties(line)["StartY"].SetValue(line, -3.0));
            string said = DialogTests.CloseMessage();
            // A typed command edits the selection as one group, which names the drawing.
            TestApp.Run(() => view.Select(new[] { line }));
            CommandTests.Type("write \"0,0 2,1\"", "move");
            string saidOfGroup = DialogTests.CloseMessage();
            FrameTests.TabMenu(FrameTests.WindowOf(view), "Close");

            // The line still runs from 0,0 to 10,0, so neither the property edit nor the typed
            // move changed it.
            Assert.Equal(new[] { 0.0, 0, 10, 0 }, CommandTests.Ends(line));
            Assert.Equal(view.Document.Name + " is read-only: the change is refused.", said);
            // The property path and the command path must give the same message.
            Assert.Equal(said, saidOfGroup);
        }

        [Fact]
        public void AToolWindowsTabShowsItsTooltipOnHoverAndHidesItOnLeave()
        {
            TestApp.Run(() => TestApp.Menu("View", "Layers").PerformClick());
            Docking.DockingArea area = TestApp.Form.Windows.GetArea(ToolWindowDocking.Right);
            // Reads the private static ToolTip of DockWindows.WindowEntry, then that ToolTip's
            // private window control. This lets the test see whether the tip is on screen and what
            // text it shows.
            ToolTip tip = (ToolTip)typeof(DockWindows.WindowEntry).GetField("toolTip", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Func<Control> shown = () => (Control)typeof(ToolTip).GetField("tooltip_window", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tip);
            // Point of the Layers tab in the right docking area, passed to the area's mouse
            // handlers.
            Point at = TestApp.Run(() => FrameTests.TabOf(area, "Layers"));

            // A mouse move over the tab must show the tip with the tab's text. A null result means
            // the tip stayed hidden.
            string hovered = TestApp.Run(() => { PanelTests.Mouse(area, "OnMouseMove", at.X, at.Y); return shown().Visible ? shown().Text : null; });
            bool left = TestApp.Run(() =>
            {
                // OnMouseLeave is protected, so it is invoked by reflection as the pointer leaving
                // the area. The tip must then be hidden.
                typeof(Control).GetMethod("OnMouseLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(area, new object[] { EventArgs.Empty });
                return shown().Visible;
            });

            Assert.Equal("Layers", hovered);
            Assert.False(left);
        }

        [Fact]
        public void ALayoutTreeComesBackFromItsSettingsFile()
        {
            // LayoutItem is a private nested type, so the tree is built, saved and loaded wholly
            // by reflection.
            Type item = typeof(LayoutStorage).GetNestedType("LayoutItem", BindingFlags.NonPublic);
            // Builds one item with its name and its visible, locked and colour values. The Color
            // goes through the explicit conversion to CadColor.
            Func<string, bool, bool, Color, object> make = (name, visible, locked, color) =>
            {
                object made = Activator.CreateInstance(item, name);
                item.GetProperty("Visible").SetValue(made, visible);
                item.GetProperty("Locked").SetValue(made, locked);
                item.GetProperty("Color").SetValue(made, (Elvora.Cad.Foundation.CadColor)color);
                return made;
            };
            // Declared before it is assigned so the lambda can call itself for each child's
            // subtree.
            Func<object, string> describe = null;
            // Children yields entries whose Value property is the child item. Each child is
            // unwrapped, then its name, flags, colour and bracketed subtree are joined with
            // spaces. The colour prints as its R, G, B values, such as "255, 0, 0".
            describe = i => string.Join(" ", ((System.Collections.IEnumerable)item.GetProperty("Children").GetValue(i)).Cast<object>().Select(p => p.GetType().GetProperty("Value").GetValue(p, null)).Select(c =>
                c + ":" + item.GetProperty("Visible").GetValue(c) + "," + item.GetProperty("Locked").GetValue(c) + "," + item.GetProperty("Color").GetValue(c) + "[" + describe(c) + "]"));
            // Two items are named Doors, one under Walls and one under the root, so the round trip
            // must keep same-named items apart by where they sit in the tree.
            object root = make("room", true, false, Color.DimGray), walls = make("Walls", false, true, Color.Red);
            item.GetMethod("AddChild").Invoke(walls, new[] { make("Doors", true, true, Color.Blue) });
            item.GetMethod("AddChild").Invoke(root, new[] { walls });
            item.GetMethod("AddChild").Invoke(root, new[] { make("Notes", true, false, Color.White) });
            item.GetMethod("AddChild").Invoke(root, new[] { make("Doors", false, false, Color.Lime) });
            string file = Path.Combine(Path.GetTempPath(), "layout-" + Guid.NewGuid() + ".xml");

            // A parentless node named Creator receives the tree, is written to a temp XML file,
            // and is then read back as a new node.
            StgNode node = new StgNode(null, "Creator");
            item.GetMethod("SaveToStg").Invoke(root, new object[] { node });
            node.Save(file);
            // Loaded into an item with a null name, so every child, flag and colour asserted must
            // come from the file.
            object loaded = make(null, true, false, Color.DimGray);
            item.GetMethod("LoadFromStg").Invoke(loaded, new object[] { StgNode.Load(file) });

            // The root itself is not described, only its children. The expected string fixes their
            // order, and the second assert ties the loaded tree to the saved one.
            Assert.Equal("Walls:False,True,255, 0, 0[Doors:True,True,0, 0, 255[]] Notes:True,False,255, 255, 255[] Doors:False,False,0, 255, 0[]", describe(loaded));
            Assert.Equal(describe(root), describe(loaded));
        }
    }
}
