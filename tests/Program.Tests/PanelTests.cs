/*
 * Drives the drawing's tool windows (History, Object inspector, Errors, Orientation and Layers)
 * the way a user would, by opening each from the View menu and raising its private mouse handlers
 * through reflection. All UI work goes through TestApp.Run on the form's thread, and values are
 * read back afterwards for the asserts. History tests rebuild a row's y from the transaction list
 * with RowMiddle, so they depend on the panel's row layout staying as that helper computes it.
 * Most tests open a fresh room drawing first, and its entities and layers are what the clicks hit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elvora.Cad.View;
using Elvora.Dwg;
using Elvora.FoundationClasses.Undo;
using Elvora.Robur.Controls;
using Xunit;
using Env = Elvora.Robur.Environment.Environment;

namespace Program.Tests
{
    /// <summary>The drawing's tool windows, shown from the View menu and driven like a user.</summary>
    public class PanelTests
    {
        /// <summary>Raises a mouse event of a control as if the user pressed or released at y.</summary>
        internal static void Mouse(Control control, string handler, int x, int y)
        {
            // Looks up the protected handler by name on Control, such as OnMouseUp or OnMouseDown,
            // and calls it with a single left-button click at (x, y). No real input is sent, so
            // the control's own handler runs directly.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>The middle of a transaction's row as the History panel paints it.</summary>
        private static int RowMiddle(HistoryForm panel, ITransaction target)
        {
            // Rows are laid out from the first transaction onwards, so the y comes from the
            // transaction list and not from the panel's controls.
            ITransactionManager manager = Env.App.TransactionManager;
            // Each row is the font height plus 10 pixels tall, and the first row starts at 3 + 21.
            int rowHeight = panel.Font.Height + 10, y = 3 + 21;
            // Counts one row for every transaction before the target. If the target is not in the
            // chain, this walk never stops at it.
            for (ITransaction t = manager.FirstTransaction; t != target; t = t.NextTransaction)
                y += rowHeight;
            bool marker = false;
            // An extra row is counted when any row up to and including the target has the current
            // last transaction as its next one. For rows A, B, C with C current, B's next is C, so
            // B and C are shifted down one row and A is not.
            for (ITransaction t = manager.FirstTransaction; t != null && t != target.NextTransaction; t = t.NextTransaction)
                marker |= t.NextTransaction == manager.LastTransaction;
            // Returns the vertical middle of the target's row, which is half a row height below
            // its top.
            return y + (marker ? rowHeight : 0) + rowHeight / 2;
        }

        [Fact]
        public void AHistoryRowClickUndoesOrRedoesToItsTransaction()
        {
            // Opens the room drawing. Its first entity is a line whose EndX the test changes three
            // times, giving one transaction per value.
            DwgLine line = (DwgLine)DrawingTests.OpenRoom().Document.Entities[0];
            ITransactionManager manager = Env.App.TransactionManager;
            ITransaction[] steps = TestApp.Run(() =>
                new[] { 20.0, 30.0, 40.0 }.Select(x => { line.EndX = x; return manager.LastTransaction; }).ToArray());
            TestApp.Run(() => TestApp.Menu("View", "History").PerformClick());
            HistoryForm panel = TestApp.Form.Panels.History;

            // The panel is repainted before each click so it shows the current list. A click on
            // the first step's row undoes back to it, leaving EndX at 20 with steps[0] as the last
            // transaction.
            TestApp.Run(() => { panel.Refresh(); Mouse(panel, "OnMouseUp", 40, RowMiddle(panel, steps[0])); });
            Assert.Equal(20.0, line.EndX);
            Assert.Same(steps[0], manager.LastTransaction);

            // Clicking a later row redoes forward to it, so EndX becomes 40 again.
            TestApp.Run(() => { panel.Refresh(); Mouse(panel, "OnMouseUp", 40, RowMiddle(panel, steps[2])); });
            Assert.Equal(40.0, line.EndX);

            // Clicking the middle row undoes one step back from 40 to 30. The panel must still be
            // open afterwards.
            TestApp.Run(() => { panel.Refresh(); Mouse(panel, "OnMouseUp", 40, RowMiddle(panel, steps[1])); });
            Assert.Equal(30.0, line.EndX);
            Assert.True(TestApp.Run(() => panel.Visible));
        }

        [Fact]
        public void AHistoryRowClickAfterTheProjectWasClosedEndsAtTheRowShown()
        {
            // The panel is opened while the previous project is still loaded, and the project is
            // then closed under it. The click below therefore hits a panel that has outlived its
            // first project.
            TestApp.Run(() => TestApp.Menu("View", "History").PerformClick());
            HistoryForm panel = TestApp.Form.Panels.History;
            TestApp.Run(() => Elvora.Robur.AppCommon.CloseProject());
            DwgLine line = (DwgLine)DrawingTests.OpenRoom().Document.Entities[0];
            ITransactionManager manager = Env.App.TransactionManager;
            // The panel is repainted both before and after the first change. Then an undo followed
            // by a new change to 30 drops the redo entry, and the row clicked is the new last
            // transaction, so EndX should stay at 30.
            ITransaction step = TestApp.Run(() => { panel.Refresh(); line.EndX = 20; panel.Refresh(); manager.Undo(); line.EndX = 30; return manager.LastTransaction; });

            // The click is posted to the form and waited for with a five-second limit, so a click
            // that never returns does not block the test thread forever.
            IAsyncResult click = TestApp.Form.BeginInvoke(new Action(() => Mouse(panel, "OnMouseUp", 40, RowMiddle(panel, step))));
            bool ended = click.AsyncWaitHandle.WaitOne(5000);
            if (!ended)
            {
                // A click that does not end is ended by taking the project away, so that the other tests still run.
                Elvora.ApplicationPlatform.IProjectImp project = Env.App.Project;
                // Taking the project away lets the pending click return. The project is restored
                // once the click ends.
                Env.App.Project = null;
                click.AsyncWaitHandle.WaitOne();
                Env.App.Project = project;
            }
            // The assert comes after the cleanup so that a hang still fails this test without
            // leaving the UI thread blocked.
            Assert.True(ended, "the click did not end");
            Assert.Equal(30.0, line.EndX);
        }

        [Fact]
        public void ALaterHistoryRowShowsItsWholeTextAsTheFirstDoes()
        {
            TestApp.Run(() => Elvora.Robur.AppCommon.CloseProject());
            DwgLine line = (DwgLine)DrawingTests.OpenRoom().Document.Entities[0];
            ITransactionManager manager = Env.App.TransactionManager;
            ITransaction[] steps = TestApp.Run(() =>
                Enumerable.Range(0, 8).Select(i => { line.EndX = 20 + i % 2; return manager.LastTransaction; }).ToArray());
            TestApp.Run(() => TestApp.Menu("View", "History").PerformClick());
            HistoryForm panel = TestApp.Form.Panels.History;

            Bitmap image = TestApp.Run(() =>
            {
                // Draws the whole panel into a bitmap the size of the panel, so each pixel can be
                // compared.
                Bitmap bitmap = new Bitmap(panel.Width, panel.Height);
                panel.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                return bitmap;
            });
            // half is the font height divided by 2, plus 3, and it sets the band compared above
            // and below each row's middle.
            int first = RowMiddle(panel, steps[0]), later = RowMiddle(panel, steps[6]), half = panel.Font.Height / 2 + 3;
            using (image)
            {
                // The seventh row's band must lie inside the image, or the pixel reads below would
                // fall outside it.
                Assert.True(later + half < image.Height);
                bool text = false;
                for (int y = -half; y < half; y++)
                    for (int x = 0; x < image.Width; x++)
                    {
                        // Every pixel in the later row's band must equal the pixel at the same
                        // offset in the first row, so nothing is cut off or drawn differently
                        // there.
                        Assert.Equal(image.GetPixel(x, first + y), image.GetPixel(x, later + y));
                        // Proves the first row is not blank: some pixel with x between 25 and 100
                        // must differ from the pixel at x = 12 on the same line.
                        text |= x > 25 && x < 100 && image.GetPixel(x, first + y) != image.GetPixel(12, first + y);
                    }
                Assert.True(text);
            }
        }

        [Fact]
        public void UndoAndRedoGoBackAndForthInOrderAndANewChangeDropsWhatWasUndone()
        {
            // The room drawing has exactly one text entity; Single fails otherwise.
            DwgText text = DrawingTests.OpenRoom().Document.Entities.OfType<DwgText>().Single();
            ITransactionManager manager = Env.App.TransactionManager;
            ToolStripItemCollection menu = Env.App.Menus["History"].ContextMenu.Items;
            // The Undo and Redo items are taken from the History menu's context menu by their
            // exact text, so renaming them breaks this lookup.
            ToolStripItem undo = menu.Cast<ToolStripItem>().Single(i => i.Text == "Undo"), redo = menu.Cast<ToolStripItem>().Single(i => i.Text == "Redo");
            List<string> seen = TestApp.Run(() =>
            {
                List<string> texts = new List<string>();
                text.Text = "A";
                text.Text = "B";
                text.Text = "C";
                // The count is taken after A, B and C so the last entry of the result can show
                // that the later steps leave the number of transactions unchanged.
                int count = manager.Count;
                undo.PerformClick();
                texts.Add(text.Text);
                undo.PerformClick();
                texts.Add(text.Text);
                redo.PerformClick();
                texts.Add(text.Text);
                // A new change after an undo drops the redo entry, so the Redo click that follows
                // leaves D in place, and Undo returns to B.
                text.Text = "D";
                redo.PerformClick();
                texts.Add(text.Text);
                undo.PerformClick();
                texts.Add(text.Text);
                // The count is the same as after C, because D's transaction takes the place of the
                // dropped C.
                texts.Add((count - manager.Count).ToString());
                return texts;
            });

            Assert.Equal(new[] { "B", "A", "B", "D", "B", "0" }, seen);
            // After the final undo, the current transaction is the one that set B, and it names
            // the text entity as its object.
            Assert.Equal("Text = B", manager.LastTransaction.Description);
            Assert.Same(text, manager.LastTransaction.IdObject);
        }

        [Fact]
        public void TheInspectorShowsTheSelectionEditsItAndWalksBack()
        {
            CadView view = DrawingTests.OpenRoom();
            DwgLine first = (DwgLine)view.Document.Entities[0], second = (DwgLine)view.Document.Entities[1];
            TestApp.Run(() => TestApp.Menu("View", "Object inspector").PerformClick());
            // Waits until the inspector panel's handle exists, because the panel may be shown
            // after the menu click returns.
            ObjectInspectors.ObjectInspectorPanel panel = TestApp.WaitFor(() => TestApp.Run(() => TestApp.Form.Panels.Inspector.IsHandleCreated ? TestApp.Form.Panels.Inspector : null));
            // The first item of the tool strip on the panel's parent is used as the back button.
            ToolStripItem back = TestApp.Run(() => panel.Parent.Controls.OfType<ToolStrip>().Single().Items[0]);

            object[] shown = TestApp.Run(() =>
            {
                // The view is repainted before each ToScreen so drawing coordinates map to the
                // pixels shown.
                view.Refresh();
                PointF a = view.ToScreen(5, 0);
                Mouse(view, "OnMouseDown", (int)a.X, (int)a.Y);
                // Edits StartY of the inspected object through its type descriptor, as a property
                // grid would, to set it to -3.
                TypeDescriptor.GetProperties(panel.GetInspector().Set[0])["StartY"].SetValue(panel.GetInspector().Set[0], -3.0);
                view.Refresh();
                PointF b = view.ToScreen(10, 2.5);
                // A click at drawing point (10, 2.5) selects the second line, which replaces what
                // the inspector shows.
                Mouse(view, "OnMouseDown", (int)b.X, (int)b.Y);
                object now = panel.GetInspector().Set[0];
                // Back returns the inspector to the previously shown object, the first line, and
                // the edit made through it stays on that line.
                back.PerformClick();
                return new[] { now, panel.GetInspector().Set[0] };
            });

            Assert.Equal(new object[] { second, first }, shown);
            Assert.Equal(-3.0, first.StartY);
        }

        [Fact]
        public void ErrorsShowNewRecordsAtOnceAndSortByAHeaderClick()
        {
            TestApp.Run(() => TestApp.Menu("View", "Errors").PerformClick());
            ErrorsListener panel = TestApp.Form.Panels.Errors;
            // m_DisplayOrder is private, so it is read by reflection. It lists record indexes in
            // the order the panel shows them.
            FieldInfo order = typeof(ErrorsListener).GetField("m_DisplayOrder", BindingFlags.Instance | BindingFlags.NonPublic);
            // The number of records already logged is taken first, so the two new records get the
            // indexes before and before + 1.
            int before = ErrorsListener.TaskLogListener.Primary.GetItems().Count;

            // Opening missing files logs an error record each, and the panel must show them
            // without a manual refresh.
            TestApp.Run(() => TestApp.Form.OpenDrawing("/nonexistent/a.drw"));
            TestApp.Run(() => TestApp.Form.OpenDrawing("/nonexistent/b.drw"));
            Elvora.Controls.Common.HeaderControl header = panel.Controls.OfType<Elvora.Controls.Common.HeaderControl>().Single();
            int selected = TestApp.Run(() =>
            {
                panel.Refresh();
                // A press just below the header lands on the first row, which must then be
                // selected.
                Mouse(panel, "OnMouseDown", 30, header.Height + 2);
                return panel.SelectedIndex;
            });
            // The order is copied so the later sort cannot change the list being asserted.
            List<int> rows = TestApp.Run(() => new List<int>((List<int>)order.GetValue(panel)));
            List<int> sorted = TestApp.Run(() =>
            {
                // The release lands 20 pixels into the third header column, and that reorders the
                // displayed records.
                Mouse(header, "OnMouseUp", header.Columns[0].Width + header.Columns[1].Width + 20, 5);
                return new List<int>((List<int>)order.GetValue(panel));
            });

            Assert.Equal(0, selected);
            Assert.Equal(before + 2, rows.Count);
            // Before sorting, the newest record comes first.
            Assert.Equal(new[] { before + 1, before }, rows.Take(2));
            // After the header click, the two new records appear oldest first.
            Assert.True(sorted.IndexOf(before) < sorted.IndexOf(before + 1));
        }

        [Fact]
        public void OrientationTurnsTheViewByLabelButtonAndCompassAndCancelRestoresIt()
        {
            CadView view = DrawingTests.OpenRoom();
            // The start angle is 30 degrees 15 minutes, converted to radians because View.Rotation
            // is in radians.
            double start = (30 + 15 / 60.0) * System.Math.PI / 180;
            TestApp.Run(() => view.Rotation = start);
            TestApp.Click(TestApp.Menu("View", "Orientation..."));
            CadViewOrientationDlg dlg = TestApp.WaitForForm<CadViewOrientationDlg>();
            // Reads the degrees, minutes and seconds boxes joined by spaces, for example "30 15
            // 0".
            System.Func<string> dms = () => TestApp.Run(() => string.Join(" ", new[] { "tbDegrees", "tbMinutes", "tbSeconds" }.Select(n => dlg.Controls.Find(n, true)[0].Text)));
            System.Func<double> degrees = () => TestApp.Run(() => view.Rotation * 180 / System.Math.PI);
            Control compass = DialogTests.Find(dlg, "pCompass");
            System.Func<double, double> drag = a => TestApp.Run(() =>
            {
                double r = a * System.Math.PI / 180;
                // Presses the compass at 50 pixels from the point (60, 60), at angle a measured
                // clockwise from straight up. For a = 90 that is (110, 60).
                Mouse(compass, "OnMouseDown", (int)System.Math.Round(60 + 50 * System.Math.Sin(r)), (int)System.Math.Round(60 - 50 * System.Math.Cos(r)));
                return view.Rotation * 180 / System.Math.PI;
            });

            string opened = dms();
            // Clicking the 90 label sets the angle to exactly 90 degrees 0 minutes 0 seconds.
            TestApp.Run(() => Mouse(DialogTests.Find(dlg, "l90"), "OnClick", 0, 0));
            string at90 = dms();
            TestApp.Run(() => ((Button)dlg.Controls.Find("btnRotateLeft", true)[0]).PerformClick());
            // The rotate-left button takes the view from 90 to 135 degrees.
            double left = degrees();
            // Each compass press sets the rotation to 360 minus the pressed angle, so 88 gives 272
            // and 182 gives 178. A tolerance of 1.5 degrees allows for pixel rounding.
            double[] around = { drag(88), drag(92), drag(178), drag(182) };
            // Cancel must put back the rotation the view had before the dialog opened, and the
            // test waits for the dialog to hide before checking.
            DialogTests.Press(dlg, "CancelAction");
            TestApp.WaitFor(() => TestApp.Run(() => dlg.Visible) ? null : dlg);

            Assert.Equal("30 15 0", opened);
            Assert.Equal("90 0 0", at90);
            Assert.Equal(135, left, 6);
            Assert.All(new[] { 272.0, 268.0, 182.0, 178.0 }.Zip(around, (want, got) => System.Math.Abs(want - got)), d => Assert.True(d < 1.5));
            Assert.Equal(start, TestApp.Run(() => view.Rotation), 9);
        }

        [Fact]
        public void OrientationBoxesTurnTheViewByTheAngleTheyKeep()
        {
            CadView view = DrawingTests.OpenRoom();
            TestApp.Run(() => view.Rotation = 0);
            TestApp.Click(TestApp.Menu("View", "Orientation..."));
            CadViewOrientationDlg dlg = TestApp.WaitForForm<CadViewOrientationDlg>();
            System.Func<string, string, double> type = (box, text) =>
            {
                DialogTests.Type(dlg, box, text);
                // Converts the rotation to seconds of arc and rounds to three decimals, so
                // floating-point noise does not break equality.
                return TestApp.Run(() => System.Math.Round(view.Rotation * 180 * 3600 / System.Math.PI, 3));
            };

            type("tbDegrees", "30");
            // 30 degrees plus 10.5 minutes is 30 * 3600 + 630 seconds. Typing 75 minutes leaves
            // that angle unchanged.
            double[] seconds = { type("tbMinutes", "10.5"), type("tbMinutes", "75") };
            DialogTests.Press(dlg, "CancelAction");
            TestApp.WaitFor(() => TestApp.Run(() => dlg.Visible) ? null : dlg);

            Assert.Equal(new[] { 30 * 3600 + 630.0, 30 * 3600 + 630.0 }, seconds);
        }

        [Fact]
        public void TheLayerTreeShowsAndHidesLayersAndRefreshReadsThemAgain()
        {
            CadView view = DrawingTests.OpenRoom();
            TestApp.Run(() => TestApp.Menu("View", "Layers").PerformClick());
            LayerVisibilityForm panel = TestApp.Form.Panels.Layers;
            // The layers panel holds one tree. Its root is the document and its children are the
            // layers.
            TreeView tree = TestApp.Run(() => panel.Controls.OfType<TreeView>().Single());
            // Lists each layer as its name with + for checked and - for unchecked, for example
            // "Walls+ Notes-".
            System.Func<string> shown = () => TestApp.Run(() => string.Join(" ", tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text + (n.Checked ? "+" : "-"))));

            string opened = shown();
            int picked = TestApp.Run(() =>
            {
                // Unticking Walls hides that layer, so the click at drawing point (5, 0) on the
                // wall line selects nothing.
                tree.Nodes[0].Nodes[0].Checked = false;
                view.Refresh();
                PointF a = view.ToScreen(5, 0);
                Mouse(view, "OnMouseDown", (int)a.X, (int)a.Y);
                // Notes is made visible through the document rather than the tree, and the first
                // tool strip item must then reread the layers into the tree.
                view.Document.GetLayer("Notes").Visibility = Elvora.Cad.Layer.VisibilityMode.Visible;
                panel.Controls.OfType<ToolStrip>().Single().Items[0].PerformClick();
                return view.Selection.Count;
            });

            Assert.Equal("Walls+ Notes-", opened);
            Assert.Equal(0, picked);
            Assert.Equal(Elvora.Cad.Layer.VisibilityMode.Hidden, view.Document.GetLayer("Walls").Visibility);
            Assert.Equal("Walls- Notes+", shown());
            Assert.Equal(view.Document.Name, TestApp.Run(() => tree.Nodes[0].Text));
        }
    }
}
