/*
 * Drives NotesService, the singleton that the notes page's script calls, on an open room drawing.
 * The tests check its JSON replies, the view's NoteLayer and the rendered pixels. PixelsAt renders
 * the view and samples the pixels around a drawing point, and Orange tells whether a sampled pixel
 * shows a note. Notes are kept per drawing, so each test opens a fresh room before it posts any.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elvora.Cad.View;
using Elvora.Robur.Notes;
using Newtonsoft.Json.Linq;
using NoteHelpers;
using Notes.Icon;
using Notes.Label;
using Xunit;
using Env = Elvora.Robur.Environment.Environment;

namespace Program.Tests
{
    /// <summary>Notes on the drawing: the calls of the notes page's script on NotesService, and the view's note layer.</summary>
    public class NotesTests
    {
        private static NotesService Service
        {
            get { return NotesService.Instance; }
        }

        /// <summary>
        /// filter and sort go straight to GetNotes, and the JSON array it returns is parsed. A sort
        /// with a leading minus orders descending, as the filter test shows.
        /// </summary>
        private static JArray Notes(string filter = null, string sort = null)
        {
            return JArray.Parse(TestApp.Run(() => Service.GetNotes(filter, sort)));
        }

        private static NoteLayer LayerOf(CadView view)
        {
            return TestApp.Run(() => view.Layers.OfType<NoteLayer>().Single());
        }

        /// <summary>The colours of the view's pixels within three pixels of the drawing's point.</summary>
        private static Color[] PixelsAt(CadView view, double x, double y)
        {
            Bitmap bitmap = ViewSettingsTests.Render(view);
            Point at = TestApp.Run(() => Point.Round(view.ToScreen(x, y)));
            // dx is the outer loop and dy the inner, each running from -3 to 3, so the block is 7
            // by 7. The pixel at (dx, dy) sits at index (dx+3)*7 + (dy+3), so the centre, dx = dy
            // = 0, is 3*7 + 3 = 24.
            return Enumerable.Range(-3, 7).SelectMany(dx => Enumerable.Range(-3, 7).Select(dy => bitmap.GetPixel(at.X + dx, at.Y + dy))).ToArray();
        }

        private static bool Orange(Color c)
        {
            // Accepts a band of tones rather than one exact colour, so any orange-ish pixel in a
            // sampled block counts.
            return c.R > 200 && c.G > 100 && c.G < 200 && c.B < 100;
        }

        [Fact]
        public void ANotePostedOnTheDrawingIsDrawnSelectedChangedCommentedDeletedAndKeptWithIt()
        {
            CadView view = DrawingTests.OpenRoom();
            string path = view.Document.FileName;
            Note note = TestApp.Run(() => Service.PostNotes("5,2", "Check the wall", new LabelNote()));
            Assert.Contains(PixelsAt(view, 5, 2), Orange);

            List<string> told = new List<string>();
            TestApp.Run(() =>
            {
                // The handler is attached only around the click, so told holds just the selection
                // event that the click at the note's screen point raises.
                Service.NoteSelected += told.Add;
                PointF a = view.ToScreen(5, 2);
                PanelTests.Mouse(view, "OnMouseDown", (int)a.X, (int)a.Y);
                Service.NoteSelected -= told.Add;
            });
            Assert.Equal(new[] { note.Id }, told);
            Assert.Equal(new object[] { note.Id }, LayerOf(view).SelectionSet.Cast<object>());
            Color grip = CadView.GetViewSettings().GripColor.ToColor();
            // Index 24 is each block's centre. Both the anchor and the point one drawing unit to
            // its right must show the grip colour while the note is selected.
            Assert.Equal(grip.ToArgb(), PixelsAt(view, 5, 2)[24].ToArgb());
            Assert.Equal(grip.ToArgb(), PixelsAt(view, 6, 2)[24].ToArgb());

            TestApp.Run(() =>
            {
                Service.PutNotes(note.Id, "Check the north wall");
                Service.ChangeStatusNotes(note.Id, (int)NoteStatus.Accept);
                Service.PostComments(note.Id, "Done on site");
            });
            // Closing the drawing's window takes its notes out of the service. Reopening the file
            // must bring back the edited text, status, comment, kind and anchor, which now carries
            // a z of 0.
            TestApp.Run(() => FrameTests.WindowOf(view).Close());
            Assert.DoesNotContain(note.Id, Notes().Select(n => (string)n["id"]));
            TestApp.Run(() => TestApp.Form.OpenDrawing(path));
            view = TestApp.Run(() => (CadView)Env.App.ActiveDocument);
            JObject kept = (JObject)Notes().Single();
            Assert.Equal("Check the north wall Accept Done on site Label 5,2,0", string.Join(" ", kept["text"], kept["status"], kept["comments"][0]["text"], kept["view"]["alias"], kept["anchor"]));
            Assert.Equal(Path.GetFileName(path), (string)kept["viewLabel"]);

            // DeleteNotes returns the deleted id. Afterwards the layer is empty, no orange is
            // drawn, and PutNotes on that id returns null.
            Assert.Equal(note.Id, TestApp.Run(() => Service.DeleteNotes(note.Id)));
            Assert.Empty(LayerOf(view).Notes);
            Assert.DoesNotContain(PixelsAt(view, 5, 2), Orange);
            Assert.Null(TestApp.Run(() => Service.PutNotes(note.Id, "gone")));
        }

        [Fact]
        public void GetNotesFiltersByTextCommentsAndFilterStateAndSortsByAField()
        {
            DrawingTests.OpenRoom();
            // Posts three icon notes at 0,0, 1,0 and 2,0 and keeps their ids in the order of their
            // texts.
            string[] ids = TestApp.Run(() => new[] { "Beam", "Wall crack", "Door" }.Select((text, i) => Service.PostNotes(i + ",0", text, new IconNote()).Id).ToArray());
            TestApp.Run(() =>
            {
                Service.PostComments(ids[2], "next to the WALL");
                Service.ChangeStatusNotes(ids[0], (int)NoteStatus.Done);
                Service.ChangeStatusNotes(ids[2], (int)NoteStatus.Done);
            });

            // The text filter ignores case and also searches comments. Door matches only through
            // its comment "next to the WALL".
            Assert.Equal(new[] { "Wall crack", "Door" }, Notes("wall").Select(n => (string)n["text"]));
            Assert.Equal(new[] { "Wall crack", "Door", "Beam" }, Notes(null, "-text").Select(n => (string)n["text"]));
            // Sorted by status, the unchanged Wall crack comes first and the two Done notes keep
            // their posting order.
            Assert.Equal(new[] { "Wall crack", "Beam", "Door" }, Notes(null, "status").Select(n => (string)n["text"]));
            // The filter state is a JSON object that narrows every later GetNotes, together with
            // the text filter, until an empty string clears it.
            TestApp.Run(() => Service.SetFilterState("{\"status\":\"Done\"}"));
            Assert.Equal(new[] { "Beam", "Door" }, Notes(null, "text").Select(n => (string)n["text"]));
            Assert.Equal(new[] { "Door" }, Notes("wall").Select(n => (string)n["text"]));
            Assert.Equal("{\"status\":\"Done\"}", TestApp.Run(() => Service.GetFilterState()));
            TestApp.Run(() => Service.SetFilterState(""));
            Assert.Equal(3, Notes().Count);
            JObject choices = JObject.Parse(TestApp.Run(() => Service.GetNotesFilter()));
            // status lists every NoteStatus name, while view here holds only Icon, the one note
            // kind posted.
            Assert.Equal("No Accept Reject Done Cancel|Icon", string.Join(" ", choices["status"]) + "|" + string.Join(" ", choices["view"]));
        }

        [Fact]
        public void TheStatusChangesOnlyToAStatusValueOfANoteThatIsThere()
        {
            DrawingTests.OpenRoom();
            string id = TestApp.Run(() => Service.PostNotes("1,1", "Roof", null).Id);

            // Status 2 gives Reject. Value 9 is not a status and "none" matches no note, so both
            // calls return null and the note stays Reject.
            Assert.Equal("Reject", (string)JObject.Parse(TestApp.Run(() => Service.ChangeStatusNotes(id, 2)))["status"]);
            Assert.Null(TestApp.Run(() => Service.ChangeStatusNotes(id, 9)));
            Assert.Null(TestApp.Run(() => Service.ChangeStatusNotes("none", 1)));
            // A note posted with a null kind is shown as a Label.
            Assert.Equal("Reject Label", string.Join(" ", Notes()[0]["status"], Notes()[0]["view"]["alias"]));
        }

        [Fact]
        public void MergeCommentsDropsTheDeletedAndTakesCopiesOfTheNewInPlace()
        {
            Comment kept = new Comment { Text = "kept" }, old = new Comment { Text = "old" }, gone = new Comment { Text = "gone" };
            CommentCollection comments = new CommentCollection { kept, old, gone };
            Comment changed = new Comment { Text = "changed" }, added = new Comment { Text = "added" };
            // changed takes old's id, so the merge must put it in old's place rather than append
            // it.
            changed.Id = old.Id;

            NoteHelper.MergeComments(comments, new CommentCollection { gone }, new CommentCollection { changed, added });

            Assert.Equal(new[] { "kept", "changed", "added" }, comments.Select(c => c.Text));
            // Looking added up by its id must give a different instance, so the collection holds a
            // copy of it.
            Assert.NotSame(added, comments[added.Id]);
        }

        [Fact]
        public void NotesAreKeptPerDrawingSwappedWithTheActiveOneAndMergedWithAnotherCopysFile()
        {
            CadView first = DrawingTests.OpenRoom();
            TestApp.Run(() => Service.PostNotes("1,0", "First", null));
            CadView second = DrawingTests.OpenRoom();
            // A second drawing starts with no notes, and the service shows only the active
            // drawing's notes.
            Assert.Empty(Notes());
            TestApp.Run(() => Service.PostNotes("2,0", "Second", null));

            // Clicking the first window's tab makes its notes the service's again, while the
            // second drawing's note stays on its own layer.
            FrameTests.ClickTab(FrameTests.WindowOf(first), MouseButtons.Left);
            Assert.Equal(new[] { "First" }, Notes().Select(n => (string)n["text"]));
            Assert.Equal(new[] { "Second" }, LayerOf(second).Notes.Select(n => n.Text));

            // Another copy's changes are written straight to the drawing's .notes file. The next
            // post merges them, adding their note and their comment on First alongside the note
            // posted now.
            NoteCollection other = NoteCollection.Load(first.Document.FileName + ".notes");
            other.Add(new Note { Text = "Theirs" });
            other[0].Comments.Add(new Comment { Text = "their comment" });
            other.Save();
            TestApp.Run(() => Service.PostNotes("3,0", "Mine", null));
            Assert.Equal("First(their comment) Mine() Theirs()", string.Join(" ", Notes().Select(n => n["text"] + "(" + string.Join(",", n["comments"].Select(c => c["text"])) + ")")));
        }
    }
}
