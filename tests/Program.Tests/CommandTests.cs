/*
 * Each test drives the running program through TestApp.Run, then checks what it left behind. Type
 * puts each line into the command line's input box and raises Enter on it, then returns only the
 * history lines those commands wrote. Steps lists the undo steps in effect, and Ends rounds a
 * line's end points so they can be compared with literals. The drawing tests open a room, select
 * its entities, type commands and check coordinates, undo steps and history together. The plug-in
 * test writes its own plug-in list into a temporary folder and checks start order and the logged
 * error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Plugins;
using Application = Elvora.ApplicationEnvironment.Application;
using Elvora.ApplicationPlatform.Plugins;
using Elvora.Cad.Foundation;
using Elvora.Cad.View;
using Elvora.Dwg;
using Elvora.FoundationClasses.Diagnostics;
using Elvora.FoundationClasses.Undo;
using Elvora.Robur.Controls;
using Elvora.UI.Dock;
using Xunit;
using Env = Elvora.Robur.Environment.Environment;

namespace Program.Tests
{
    /// <summary>The command line, the commands of the CadCommands plug-in, and the plug-in list.</summary>
    public class CommandTests
    {
        /// <summary>Types each line into the command line and presses Enter; gives the history lines written.</summary>
        internal static string[] Type(params string[] lines)
        {
            return TestApp.Run(() =>
            {
                CommandLineView view = CommandLineView.Instance;
                // The length before typing marks where this call's output begins, so history left
                // by earlier commands or tests is not returned.
                int start = view.History.Length;
                foreach (string line in lines)
                {
                    view.Input.Text = line;
                    // OnKeyDown is protected on Control, so it is reached by reflection; this
                    // sends Enter to the input's key handling without the box needing focus or a
                    // real key press.
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view.Input, new object[] { new KeyEventArgs(Keys.Enter) });
                }

                // Splitting on both CR and LF with RemoveEmptyEntries makes each "\r\n" line end
                // yield one entry and no blank ones.
                return view.History.Substring(start).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            });
        }

        /// <summary>The descriptions of the undo steps in effect, oldest first.</summary>
        internal static List<string> Steps()
        {
            ITransactionManager manager = Env.App.TransactionManager;
            List<string> steps = new List<string>();
            // The walk runs from FirstTransaction along NextTransaction and breaks after
            // LastTransaction, so nothing past it is listed; with no LastTransaction the list is
            // empty.
            for (ITransaction t = manager.FirstTransaction; t != null && manager.LastTransaction != null; t = t.NextTransaction)
            {
                steps.Add(t.Description);
                if (t == manager.LastTransaction)
                    break;
            }

            return steps;
        }

        internal static double[] Ends(DwgLine line)
        {
            // Rotate and scale leave floating-point error, and rounding to six places lets the
            // results equal literals such as 2.0 and -6.
            return new[] { line.StartX, line.StartY, line.EndX, line.EndY }.Select(v => Math.Round(v, 6)).ToArray();
        }

        [Fact]
        public void TypedCommandsEditTheSelectionEachInOneUndoStep()
        {
            CadView view = DrawingTests.OpenRoom();
            DwgLine wall = (DwgLine)view.Document.Entities[0];
            TestApp.Run(() => TestApp.Menu("View", "Command line").PerformClick());
            TestApp.Run(() => view.Select(view.Document.Entities.Take(2)));

            // Each write puts points in the pointer for the edit after it; "mvoe" checks the
            // unknown-command error, and "ortho" prints its state.
            string[] history = Type("write \"0,0 2,1\"", "move", "write \"2,1 2,3\"", "rotate", "write \"2,1 2,1.5\"", "scale", "write \"0,0 1,0\"", "mirror", "mvoe", "ortho");

            Assert.Equal(new[] { 2.0, -1, 2, -6 }, Ends(wall));
            Assert.Equal(new[] { "MOVE", "ROTATE", "SCALE", "MIRROR" }, Steps().Skip(Steps().Count - 4));
            Assert.Equal(new[] { "Command: mvoe", "Error: Unknown command: mvoe", "Command: ortho", "False" }, history.Skip(history.Length - 4));
            // Undo takes back only MIRROR about the x axis (0,0 to 1,0): (2,-1,2,-6) becomes
            // (2,1,2,6) again.
            TestApp.Run(() => Env.App.TransactionManager.Undo());
            Assert.Equal(new[] { 2.0, 1, 2, 6 }, Ends(wall));

            // The pasted copy is shifted by 0,-10, so the wall (2,1,2,6) gives (2,-9,2,-4); the
            // copy below then shifts it by 5,0 to (7,1,7,6).
            Type("copyclip", "clear", "write \"0,0 0,-10\"", "pasteclip");
            TestApp.Run(() => view.Select(new[] { wall }));
            Type("write \"0,0 5,0\"", "copy");
            Assert.Equal(new[] { 2.0, -9, 2, -4 }, Ends((DwgLine)view.Document.Entities[3]));
            Assert.Equal(new[] { 7.0, 1, 7, 6 }, Ends((DwgLine)view.Document.Entities[5]));
            Assert.Equal(new[] { "PASTE", "COPY" }, Steps().Skip(Steps().Count - 2));
        }

        [Fact]
        public void TheDispatcherPassesArgumentsAfterTheCommandsParameters()
        {
            // Parse turns "5" into an int and "2.5" into a double, and keeps the quoted text with
            // its space; "0,0" stays a string.
            Assert.Equal(new object[] { "cmd", 5, 2.5, "a b", "0,0" }, Elvora.ApplicationEnvironment.CommandShell.Parse("cmd 5 2.5 \"a b\" 0,0"));
            CadView view = DrawingTests.OpenRoom();

            string[] history = Type("cpaste 1", "cpaste 1 x", "cmd", "write", "ccursor 1", "ccursor 0 1", "repeate_flags 3", "repeate_flags \"no such\"", "ssnap 1 2 3", "cmd \"1,2\" 59 32", "write 3,4");

            // Every command is echoed with "Command: "; some also print a result line (0, 4,
            // False, the cursor), while cmd and write print none.
            Assert.Equal(new[] { "Command: cpaste 1", "0", "Command: cpaste 1 x", "0", "Command: cmd", "Command: write", "Command: ccursor 1", "Command: ccursor 0 1", "[Cursor:Default]", "Command: repeate_flags 3", "0",
                "Command: repeate_flags \"no such\"", "4", "Command: ssnap 1 2 3", "False", "Command: cmd \"1,2\" 59 32", "Command: write 3,4" }, history);
            // The pointer ends with exactly the two points typed as x,y text, with z 0; the bare
            // numbers typed elsewhere add no point.
            Assert.Equal(new[] { new Vector3D(1, 2, 0), new Vector3D(3, 4, 0) }, TestApp.Run(() => view.Pointer.ToArray()));
            Assert.Equal("Error: The drawing takes points as x,y or x,y,z, not 5.", Type("write 5").Last());
            Type("cancel");
            Assert.Empty(TestApp.Run(() => view.Pointer.ToArray()));
        }

        [Fact]
        public void AnEditThatFailsOrHasNothingSelectedLeavesNoUndoStep()
        {
            CadView view = DrawingTests.OpenRoom();
            DwgLine wall = (DwgLine)view.Document.Entities[0];
            int steps = Env.App.TransactionManager.Count;
            TestApp.Run(() => view.Select(new[] { wall }));

            // A scale with an empty pointer and a mirror on two equal points both fail; clear then
            // empties the selection, so the last move has nothing to act on.
            string[] history = Type("scale", "write \"1,1 1,1\"", "mirror", "clear", "write \"0,0 1,1\"", "move");

            // history[1] and history[4] are the lines right after the echoes of scale and mirror.
            Assert.Equal("Error: arx.scale needs 2 points given to the pointer, as x,y; it has 0.", history[1]);
            Assert.Equal("Error: arx.mirror needs two different points.", history[4]);
            Assert.Equal(new[] { 0.0, 0, 10, 0 }, Ends(wall));
            // The count taken before typing must be unchanged, so neither failed edit nor the
            // empty move left an undo step.
            Assert.Equal(steps, Env.App.TransactionManager.Count);
            Assert.Empty(TestApp.Run(() => view.Selection.ToArray()));
        }

        [Fact]
        public void HelpPluginsListsThePluginsStartedFromTheListBesideTheProgram()
        {
            TestApp.Click(TestApp.Menu("Help", "Plugins..."));
            PluginListDlg dialog = TestApp.WaitForForm<PluginListDlg>();
            string[] rows = TestApp.Run(() => dialog.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray());
            TestApp.Run(() => dialog.Close());

            // A row is its list columns joined by "|": name, id, file, an empty column and the
            // state.
            Assert.Equal(new[] { "CadCommands|3f6d2a8e-5c1b-4e7a-9d0f-2b8c4a6e1d37|Program.exe||Started" }, rows);
            Assert.True(Application.Environment.ActiveShell.Keywords.ContainsKey("move"));
            Assert.Same(CommandLineView.Instance, Application.Environment.ActiveShell.Keywords["$CommandLineView"]);
        }

        [Fact]
        public void APluginStartsAfterThoseItDependsOnAndNotWithoutThem()
        {
            // A fresh folder named by a new GUID keeps this list apart from other runs.
            string folder = Path.Combine(Path.GetTempPath(), "plugins-" + Guid.NewGuid().ToString("N")), bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(folder);
            // Builds one PluginInfo entry whose Dependencies holds at most one guid.
            Func<string, string, string, string> plugin = (id, file, needs) => "<PluginInfo><Id>" + id + "</Id><Name>" + file + "</Name><Path>" + Path.Combine(bin, file)
                + "</Path><Dependencies>" + (needs == null ? "" : "<guid>" + needs + "</guid>") + "</Dependencies></PluginInfo>";
            string zip = Guid.NewGuid().ToString(), json = Guid.NewGuid().ToString(), missing = Guid.NewGuid().ToString(), lost = Guid.NewGuid().ToString();
            // The zip plug-in is listed before json, which it depends on; lost depends on an id
            // that is in no entry.
            File.WriteAllText(Path.Combine(folder, PluginFactory.ListFileName), "<ArrayOfPluginInfo>" + plugin(zip, "ICSharpCode.SharpZipLib.dll", json)
                + plugin(json, "Newtonsoft.Json.dll", null) + plugin(lost, "Program.exe", missing) + "</ArrayOfPluginInfo>");
            // Counting the log first lets the single new error be picked out below.
            int before = ErrorsListener.TaskLogListener.Primary.GetItems().Count;
            PluginFactory factory = new PluginFactory();

            TestApp.Run(() => factory.Start(folder));

            // Assemblies load json first, though the list names zip first, so the start order
            // follows the dependency.
            Assert.Equal(new[] { "Newtonsoft.Json", "ICSharpCode.SharpZipLib" }, factory.Assemblies.Select(a => a.GetName().Name));
            // IsStarted follows list order: zip and json start, while lost, whose dependency is
            // missing, does not.
            Assert.Equal(new[] { true, true, false }, factory.Plugins.Select(factory.IsStarted));
            TaskRecord error = ErrorsListener.TaskLogListener.Primary.GetItems().Skip(before).Single().GetTaskRecord();
            Assert.Equal("Program.exe", error.Task.ToString());
            Assert.Contains(missing, error.Message);
        }
    }
}
