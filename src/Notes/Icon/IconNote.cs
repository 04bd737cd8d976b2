using System.Collections.Generic;
using Elvora.Cad.View;
using Elvora.Robur.Notes;

namespace Notes.Icon
{
    /// <summary>A note drawn as a mark at its anchor, without its text.</summary>
    public class IconNote : NoteView
    {
        public const string Title = "Icon";

        public override string Alias
        {
            get { return Title; }
        }

        public override void Paint(CadPen pen)
        {
            pen.DrawCircle(Note.Anchor, 8);
            pen.DrawCircle(Note.Anchor, 5);
        }

        public override IEnumerable<IGrip> GetGrips(CadView cadView)
        {
            return Note.PointGrips;
        }
    }
}
