/*
 * Exercises the toolbars. It clicks items on the main window's command bar, opens a drawing
 * window's layer drop-down, and builds a user toolbar set in the Customize toolbars dialog. That
 * set is then saved to JSON, shown on the user toolbar, read back, refused while the file is
 * locked, and deleted. Protected and private members are reached by reflection or through
 * ProjectTests.Field to do what a mouse would. Modal dialogs are opened with BeginInvoke so the
 * test can wait for them, and each step depends on the dialog state the previous one left.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cad.Windows;
using ToolStrips;
using Elvora.Cad.Layer;
using Elvora.Cad.View;
using Elvora.Dwg;
using Elvora.Robur;
using Elvora.Robur.Controls;
using Xunit;
using Env = Elvora.Robur.Environment.Environment;

namespace Program.Tests
{
    /// <summary>The toolbars of the main window and of a drawing's window, and the user's toolbar sets.</summary>
    public class ToolbarTests
    {
        [Fact]
        public void ToolbarItemsRunTheirCommandsAndTheLayersDropDownShowsAndHidesLayers()
        {
            CadView view = DrawingTests.OpenRoom();
            DwgLine wall = (DwgLine)view.Document.Entities[0];
            TestApp.Run(() => view.Select(new[] { wall }));
            // The typed write command sets the text that the Move click then uses, and clear
            // empties the selection afterwards.
            CommandTests.Type("write \"0,0 0,3\"");
            ToolStripItemCollection commands = TestApp.Form.CommandBars.Commands.Items;

            TestApp.Run(() => commands.Cast<ToolStripItem>().Single(i => i.Text == "Move").PerformClick());
            TestApp.Run(() => commands.OfType<CommandToolStripItem>().Single(i => i.Command.SchemaName() == "clear").PerformClick());

            // The wall's ends are expected to have moved to (0, 3) and (10, 3). MOVE must be the
            // last step recorded.
            Assert.Equal(new[] { 0.0, 3, 10, 3 }, CommandTests.Ends(wall));
            Assert.Equal("MOVE", CommandTests.Steps().Last());
            Assert.Empty(TestApp.Run(() => view.Selection.ToArray()));

            // Takes the layer button from the single toolbar of the active drawing window.
            LayerDropDownButton layers = TestApp.Run(() => ((DocumentWindowControl)Env.App.Project.ActiveDocument).GetToolbarItems().Single().Items.OfType<LayerDropDownButton>().Single());
            // OnMouseDown is protected, so it is invoked by reflection with a left press at (4, 4)
            // to open the drop-down.
            TestApp.Run(() => typeof(ToolStripItem).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(layers, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 4, 4, 0) }));
            ToolStripDropDown dropDown = ProjectTests.Field<ToolStripDropDown>(layers, "_dropDown");
            // Each layer is listed as Text:Checked. Walls is checked and Notes is not.
            string shown = TestApp.Run(() => string.Join(" ", dropDown.Items.Cast<ToolStripButton>().Select(i => i.Text + ":" + i.Checked)));
            // Clicking the first item, Walls, must hide that layer in the document.
            TestApp.Run(() => { dropDown.Items[0].PerformClick(); layers.HideDropDown(); });

            Assert.Equal("Walls:True Notes:False", shown);
            Assert.Equal(VisibilityMode.Hidden, view.Document.GetLayer("Walls").Visibility);
        }

        /// <summary>Drops a command of the list on the node, or below the nodes for none.</summary>
        private static void Drop(UserToolbarsDlg dialog, string command, TreeNode node)
        {
            TreeView tree = ProjectTests.Field<TreeView>(dialog, "tvToolbar");
            ListViewItem item = ProjectTests.Field<ListView>(dialog, "lvAll").Items.Cast<ListViewItem>().Single(i => i.Text == command);
            // Node bounds are in client coordinates, and DragEventArgs takes screen coordinates,
            // so the point is converted. With no node, the point is taken near the tree's bottom
            // edge, below every node.
            Point at = tree.PointToScreen(node == null ? new Point(4, tree.Height - 4) : new Point(node.Bounds.X + 2, node.Bounds.Y + 2));
            // The private DragDrop handler is called directly with the list item as the dragged
            // data.
            typeof(UserToolbarsDlg).GetMethod("tvToolbar_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(dialog, new object[] { tree, new DragEventArgs(new DataObject(item), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move) });
        }

        private static string Tree(TreeNodeCollection nodes)
        {
            // Writes nested nodes in brackets; for example, a folder F holding A and B next to a
            // root item X gives "X|F[A|B]".
            return string.Join("|", nodes.Cast<TreeNode>().Select(n => n.Text + (n.Nodes.Count > 0 ? "[" + Tree(n.Nodes) + "]" : "")));
        }

        private static UserToolbarsDlg OpenDialog()
        {
            TestApp.Click(TestApp.Menu("Tools", "Customize toolbars..."));
            return TestApp.WaitForForm<UserToolbarsDlg>();
        }

        [Fact]
        public void AToolbarSetMadeInTheDialogIsSavedReadBackTheSameAndShownAsAToolbar()
        {
            UserToolbarsDlg dialog = OpenDialog();
            // The click opens a modal dialog, so it is posted with BeginInvoke, and the test then
            // waits for that dialog.
            TestApp.Form.BeginInvoke(new Action(() => ProjectTests.Field<Button>(dialog, "btnAddToolbar").PerformClick()));
            CreateNewToolbarDlg create = TestApp.WaitForForm<CreateNewToolbarDlg>();
            TestApp.Run(() => { create.Controls.OfType<TextBox>().Single().Text = "Mine"; create.OkAction.PerformClick(); });
            // Waits until the set combo shows the new set, named 'Mine' with '.json' added.
            TestApp.WaitFor(() => TestApp.Run(() => ProjectTests.Field<ComboBox>(dialog, "cbTolbars").Text == "Mine.json" ? dialog : null));
            TreeView tree = ProjectTests.Field<TreeView>(dialog, "tvToolbar");
            TestApp.Run(() =>
            {
                Drop(dialog, "History", null);
                // With nothing selected, the new folder is added at root level after History,
                // which is why it is Nodes[1].
                tree.SelectedNode = null;
                ProjectTests.Field<ToolStripMenuItem>(dialog, "tsmAddFolder").PerformClick();
                TreeNode folder = tree.Nodes[1];
                // EndEdit(true) cancels the label edit so the name can be set directly. The quotes
                // in it test escaping in JSON.
                folder.EndEdit(true);
                folder.Text = "Say \"hi\"";
                Drop(dialog, "Settings...", folder);
                // Layers is dropped on the folder's first child and must end up after it, inside
                // the same folder.
                Drop(dialog, "Layers", folder.Nodes[0]);
                dialog.OkAction.PerformClick();
            });
            TestApp.WaitFor(() => TestApp.Run(() => dialog.Visible ? null : dialog));
            string saved = Path.Combine(AppCommon.ToolbarFolder, "Mine.json");
            ToolStripItem[] shown = TestApp.Run(() => TestApp.Form.CommandBars.UserToolbar.Items.Cast<ToolStripItem>().ToArray());
            // Clicking the first shown item, History, must make the History panel visible.
            TestApp.Run(() => shown[0].PerformClick());

            Assert.Equal(saved, AppCommon.ToolbarPath);
            // Drop-down buttons are written with their children in brackets, so the shown toolbar
            // must match the tree that was built.
            Assert.Equal("History|Say \"hi\"[Settings...|Layers]", string.Join("|", shown.Select(i => i.Text + (i is ToolStripDropDownButton ? "[" + string.Join("|", ((ToolStripDropDownButton)i).DropDownItems.Cast<ToolStripItem>().Select(c => c.Text)) + "]" : ""))));
            Assert.True(TestApp.Run(() => TestApp.Form.Panels.History.Visible));
            Assert.Equal("Say \"hi\"", Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(saved))[1]["Name"]);

            dialog = OpenDialog();
            string readBack = TestApp.Run(() => Tree(ProjectTests.Field<TreeView>(dialog, "tvToolbar").Nodes));
            // Opening the saved file with FileShare.None blocks the dialog's save. OK must then
            // report a message naming Mine.json and keep the dialog open.
            using (File.Open(saved, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                TestApp.Form.BeginInvoke(new Action(() => dialog.OkAction.PerformClick()));
                Assert.Contains("Mine.json", DialogTests.CloseMessage());
            }
            Assert.True(TestApp.Run(() => dialog.Visible));
            // Removing the set through the delete dialog must delete its JSON file.
            TestApp.Form.BeginInvoke(new Action(() => ProjectTests.Field<Button>(dialog, "btnRemoveToolbar").PerformClick()));
            DeleteToolbarDlg delete = TestApp.WaitForForm<DeleteToolbarDlg>();
            TestApp.Run(() => delete.OkAction.PerformClick());
            TestApp.WaitFor(() => TestApp.Run(() => delete.Visible ? null : delete));
            TestApp.Run(() => dialog.Close());

            Assert.Equal("History|Say \"hi\"[Settings...|Layers]", readBack);
            Assert.False(File.Exists(saved));
        }
    }
}
