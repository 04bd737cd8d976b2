using System.Collections.Generic;
using System.Linq;
using Elvora.Cad.Foundation;
using Elvora.Cad.View;
using Elvora.Robur.Notes;
using Elvora.Stg;
using NoteHelpers;

namespace Notes.Polyline
{
    /// <summary>
    /// A note that marks a part of the drawing with a polyline through its points, its text at
    /// its anchor. The points are written "x,y[,z] x,y[,z] ...".
    /// </summary>
    public class PolylineNote : NoteView
    {
        public const string Caption = "Polyline";

        private List<Vector3D> points = new List<Vector3D>();

        public override string Alias
        {
            get { return Caption; }
        }

        public string Points
        {
            get { return string.Join(" ", points.Select(Note.Format)); }
            set
            {
                List<Vector3D> read = new List<Vector3D>();
                int position = 0;
                NoteHelper.ParsePoints(value, ref position, read);
                points = read;
            }
        }

        public override void Paint(CadPen pen)
        {
            pen.DrawText(Note.Anchor, Note.AlignDirection, Note.Text);
            for (int i = 1; i < points.Count; i++)
                pen.DrawLine(points[i - 1], points[i]);
        }

        /// <summary>The grips of the anchor and of each point.</summary>
        public override IEnumerable<IGrip> GetGrips(CadView cadView)
        {
            return Note.PointGrips.Concat(points.Select((p, i) => new NoteGrip(() => points[i], v => points[i] = v)));
        }

        protected override void OnDefineProperties()
        {
            m_Dictionary.Define("points", () => Points, value => Points = (string)value);
        }

        protected override void OnSaveToStg(StgNode node)
        {
            node.SetAttributeString("points", Points);
        }

        protected override void OnLoadFromStg(StgNode node)
        {
            Points = node.GetAttributeString("points");
        }
    }
}
