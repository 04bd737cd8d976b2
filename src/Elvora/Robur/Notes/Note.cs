using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Elvora.Cad.Foundation;
using Elvora.Cad.View;
using Elvora.Stg;
using NoteHelpers;

namespace Elvora.Robur.Notes
{
    /// <summary>
    /// A remark pinned to a drawing: its text at an anchor point, turned along its align
    /// direction and drawn by its view, with a status and comments.
    /// </summary>
    public class Note : IStgSerializable
    {
        private NoteView view;

        public Note()
        {
            Id = Guid.NewGuid().ToString("N");
            Author = NotesService.AuthorName();
            Created = Modified = DateTime.UtcNow;
            AlignDirection = new Vector3D(1, 0, 0);
            Comments = new CommentCollection();
        }

        public string Id { get; private set; }

        public string Text { get; set; }

        public NoteStatus Status { get; set; }

        public string Author { get; private set; }

        public DateTime Created { get; private set; }

        /// <summary>When the note itself last changed; its comments keep their own times.</summary>
        public DateTime Modified { get; set; }

        /// <summary>The label of the drawing view the note was made in.</summary>
        public string ViewLabel { get; set; }

        public Vector3D Anchor { get; set; }

        public Vector3D AlignDirection { get; set; }

        public CommentCollection Comments { get; internal set; }

        /// <summary>What draws the note; none when its kind is unknown.</summary>
        public NoteView View
        {
            get { return view; }
            set
            {
                view = value;
                if (view != null)
                    view.Note = this;
            }
        }

        /// <summary>The grip at the anchor, which moves the note.</summary>
        public IEnumerable<IGrip> PointGrips
        {
            get { yield return new NoteGrip(() => Anchor, p => Anchor = p); }
        }

        /// <summary>The grip at the end of the align direction from the anchor, which turns the note.</summary>
        public IEnumerable<IGrip> AlignDirectionGrips
        {
            get { yield return new NoteGrip(() => Offset(Anchor, AlignDirection, 1), p => AlignDirection = Offset(p, Anchor, -1)); }
        }

        internal static string Format(Vector3D v)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", v.X, v.Y, v.Z);
        }

        /// <summary>A point written as "x,y[,z]".</summary>
        internal static Vector3D ParseVector(string text)
        {
            int position = 0;
            return NoteHelper.ParseVector(text, ref position);
        }

        private static Vector3D Offset(Vector3D a, Vector3D b, double factor)
        {
            return new Vector3D(a.X + factor * b.X, a.Y + factor * b.Y, a.Z + factor * b.Z);
        }

        public void SaveToStg(StgNode node)
        {
            node.SetAttributeString("id", Id);
            node.SetAttributeString("text", Text);
            node.SetAttributeString("status", Status.ToString());
            node.SetAttributeString("author", Author);
            node.SetAttributeString("created", Created.ToString("o"));
            node.SetAttributeString("modified", Modified.ToString("o"));
            node.SetAttributeString("view", ViewLabel);
            node.SetAttributeString("anchor", Format(Anchor));
            node.SetAttributeString("direction", Format(AlignDirection));
            if (View != null)
                View.SaveToStg(new StgNode(node, "View"));
            foreach (Comment comment in Comments)
                comment.SaveToStg(new StgNode(node, "Comment"));
        }

        /// <summary>Reads a note written by SaveToStg; a view of a kind not known is left out.</summary>
        public void LoadFromStg(StgNode node)
        {
            Id = node.GetAttributeString("id");
            Text = node.GetAttributeString("text");
            Status = (NoteStatus)Enum.Parse(typeof(NoteStatus), node.GetAttributeString("status"));
            Author = node.GetAttributeString("author");
            Created = DateTime.Parse(node.GetAttributeString("created"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            Modified = DateTime.Parse(node.GetAttributeString("modified"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            ViewLabel = node.GetAttributeString("view");
            Anchor = ParseVector(node.GetAttributeString("anchor"));
            AlignDirection = ParseVector(node.GetAttributeString("direction"));
            StgNode viewNode = node.GetNode("View");
            View = viewNode == null ? null : NoteView.FromStg(viewNode);
            Comments.Clear();
            foreach (StgNode commentNode in node.ValueNodes.Where(n => n.Name == "Comment"))
            {
                Comment comment = new Comment();
                comment.LoadFromStg(commentNode);
                Comments.Add(comment);
            }
        }
    }

    /// <summary>A grip that reads and moves a point of a note.</summary>
    internal class NoteGrip : IGrip
    {
        private readonly Func<Vector3D> get;
        private readonly Action<Vector3D> set;

        public NoteGrip(Func<Vector3D> get, Action<Vector3D> set)
        {
            this.get = get;
            this.set = set;
        }

        public Vector3D Location
        {
            get { return get(); }
            set { set(value); }
        }
    }
}
