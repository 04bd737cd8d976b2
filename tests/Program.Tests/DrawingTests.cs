/*
 * Drives drawing opening through the running main window. Open writes drawing text to a uniquely
 * named temporary file, picks it in the File > Open... dialog and waits until that file's view is
 * the active document; OpenRoom and the frame tests reuse it. The tests check the entities and
 * placement of an opened drawing, and that files which cannot be read are logged as errors while
 * the active document stays as it was.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elvora.Cad.View;
using Elvora.Dwg;
using Elvora.FoundationClasses.Diagnostics;
using Elvora.Robur.Controls;
using Xunit;
using Env = Elvora.Robur.Environment.Environment;

namespace Program.Tests
{
    /// <summary>Opening drawings and the drawing's panels, driven through the main window.</summary>
    public class DrawingTests
    {
        /// <summary>Writes a drawing file and opens it with File > Open..., as a user does.</summary>
        internal static CadView Open(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "drawing-" + Guid.NewGuid() + ".drw");
            File.WriteAllText(path, text);
            TestApp.Click(TestApp.Menu("File", "Open..."));
            // The Open dialog is found among the visible open forms by its caption; WaitFor keeps
            // calling the lambda while it returns null.
            Form dialog = TestApp.WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Open"));
            TestApp.Run(() =>
            {
                // The file name box is the combo box whose type is exactly ComboBox, not a
                // subclass, and whose text is still empty.
                dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == string.Empty).Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
            return TestApp.WaitFor(() => TestApp.Run(() =>
            {
                CadView view = Env.App.ActiveDocument as CadView;
                // Null until the active view's document carries this file's name, so the wait ends
                // only for this drawing.
                return view != null && view.Document.Name == Path.GetFileName(path) ? view : null;
            }));
        }

        internal static CadView OpenRoom()
        {
            return Open("LAYER Walls\nLAYER Notes hidden\nLINE Walls 0 0 10 0\nLINE Walls 10 0 10 5\nTEXT Notes 1 1 Hall\n");
        }

        [Fact]
        public void FileOpenShowsTheDrawingInTheDocumentArea()
        {
            CadView view = OpenRoom();

            Assert.NotNull(view);
            Assert.Equal(new[] { "Line 1", "Line 2", "Text 3" }, view.Document.Entities.Select(e => e.Name));
            Assert.True(TestApp.Run(() => TestApp.Form.DocumentArea.Contains(view) && view.Visible));
        }

        [Fact]
        public void AFileThatCannotBeReadIsLoggedAsAnError()
        {
            // Only records logged after this count are checked.
            int before = ErrorsListener.TaskLogListener.Primary.GetItems().Count;
            object active = TestApp.Run(() => Env.App.ActiveDocument);

            // This path is never written, so the first open meets a missing file.
            TestApp.Run(() => TestApp.Form.OpenDrawing(Path.Combine(Path.GetTempPath(), "bad-" + Guid.NewGuid() + ".drw")));
            string bad = Path.Combine(Path.GetTempPath(), "bad-" + Guid.NewGuid() + ".drw");
            File.WriteAllText(bad, "LINE Walls 0 0 ten 0\n");
            TestApp.Run(() => TestApp.Form.OpenDrawing(bad));

            // Plain messages are dropped, leaving the two errors; the second is named after the
            // bad file.
            TaskRecord[] records = ErrorsListener.TaskLogListener.Primary.GetItems().Skip(before).Select(i => i.GetTaskRecord()).Where(r => r.State != TaskState.Message).ToArray();
            Assert.Equal(new[] { TaskState.Error, TaskState.Error }, records.Select(r => r.State).ToArray());
            Assert.Equal(Path.GetFileName(bad), records[1].Task.ToString());
            Assert.Contains("line 1", records[1].Message);
            Assert.Same(active, TestApp.Run(() => Env.App.ActiveDocument));
        }
    }
}
