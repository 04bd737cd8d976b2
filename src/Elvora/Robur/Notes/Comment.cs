/*
 * Defines a note comment that stamps itself with a new id, the current author and UTC times when
 * created, and round-trips these through StgNode attributes. CommentCollection keeps comments in
 * insertion order and indexes them by Id.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Elvora.Stg;

namespace Elvora.Robur.Notes
{
    /// <summary>A comment on a note: its text, who wrote it and when.</summary>
    public class Comment : IStgSerializable
    {
        public Comment()
        {
            // The "N" format gives 32 hex digits with no hyphens.
            Id = Guid.NewGuid().ToString("N");
            Author = NotesService.AuthorName();
            // Both times start out equal and in UTC.
            Created = Modified = DateTime.UtcNow;
        }

        public string Id { get; internal set; }

        public string Text { get; set; }

        public string Author { get; internal set; }

        public DateTime Created { get; internal set; }

        public DateTime Modified { get; set; }

        public void SaveToStg(StgNode node)
        {
            node.SetAttributeString("id", Id);
            node.SetAttributeString("text", Text);
            node.SetAttributeString("author", Author);
            // The "o" round-trip format keeps full precision and the Kind, which LoadFromStg
            // restores through RoundtripKind.
            node.SetAttributeString("created", Created.ToString("o"));
            node.SetAttributeString("modified", Modified.ToString("o"));
        }

        public void LoadFromStg(StgNode node)
        {
            Id = node.GetAttributeString("id");
            Text = node.GetAttributeString("text");
            Author = node.GetAttributeString("author");
            // Text that isn't a valid date makes Parse throw, and the fields set before this line
            // keep their loaded values.
            Created = DateTime.Parse(node.GetAttributeString("created"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            Modified = DateTime.Parse(node.GetAttributeString("modified"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }
    }

    /// <summary>The comments of a note, in the order they were written, found by their id.</summary>
    public class CommentCollection : KeyedCollection<string, Comment>
    {
        /// <summary>
        /// Id is the key, so adding a second comment with the same Id throws. An Id changed after
        /// adding, for example by LoadFromStg, is not seen by lookups.
        /// </summary>
        protected override string GetKeyForItem(Comment item)
        {
            return item.Id;
        }
    }
}
