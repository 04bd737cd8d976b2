using System.Collections.Generic;
using System.Linq;
using Elvora.Cad.View;
using Elvora.Robur.Notes;

namespace Notes.Label
{
    /// <summary>A note drawn as its text, written from its anchor along its align direction.</summary>
    public class LabelNote : NoteView
    {
        public const string Label = "Label";

        public override string Alias
        {
            get { return Label; }
        }

        public override void Paint(CadPen pen)
        {
            pen.DrawText(Note.Anchor, Note.AlignDirection, Note.Text);
        }

        public override IEnumerable<IGrip> GetGrips(CadView cadView)
        {
            return Note.PointGrips.Concat(Note.AlignDirectionGrips);
        }
    }
}
