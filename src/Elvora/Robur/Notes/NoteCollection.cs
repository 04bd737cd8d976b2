using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Elvora.Stg;
using NoteHelpers;

namespace Elvora.Robur.Notes
{
    /// <summary>
    /// The notes of a drawing, found by their id, kept in a settings-tree file beside it (the
    /// drawing's file name and ".notes").
    /// </summary>
    public class NoteCollection : KeyedCollection<string, Note>, IStgSerializable
    {
        private NoteCollection saved;

        /// <summary>The file the notes are kept in; none keeps them nowhere.</summary>
        public string FileName { get; private set; }

        /// <summary>The notes kept in the file; none when there is no such file yet.</summary>
        public static NoteCollection Load(string fileName)
        {
            NoteCollection notes = new NoteCollection { FileName = fileName };
            if (File.Exists(notes.FileName))
                notes.LoadFromStg(StgNode.Load(notes.FileName));
            notes.saved = notes.Copy();
            return notes;
        }

        /// <summary>
        /// Writes the notes to their file. What another program changed in the file since it was
        /// last read or written here is merged in first: its new notes and comments come in, its
        /// deletions go out, its newer changes win.
        /// </summary>
        public void Save()
        {
            if (FileName == null)
                return;
            if (File.Exists(FileName))
                NoteHelper.MergeNotes(Load(FileName), saved, this);
            StgNode node = new StgNode(null, "Notes");
            SaveToStg(node);
            node.Save(FileName);
            saved = Copy();
        }

        private NoteCollection Copy()
        {
            StgNode node = new StgNode(null, "Notes");
            SaveToStg(node);
            NoteCollection copy = new NoteCollection();
            copy.LoadFromStg(node);
            return copy;
        }

        protected override string GetKeyForItem(Note item)
        {
            return item.Id;
        }

        public void SaveToStg(StgNode node)
        {
            foreach (Note note in this)
                note.SaveToStg(new StgNode(node, "Note"));
        }

        public void LoadFromStg(StgNode node)
        {
            Clear();
            foreach (StgNode noteNode in node.ValueNodes.Where(n => n.Name == "Note"))
            {
                Note note = new Note();
                note.LoadFromStg(noteNode);
                Add(note);
            }
        }
    }
}
