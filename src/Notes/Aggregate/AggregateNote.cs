/*
 * Combines several note views into one note, handing painting, grips and storage to the child
 * views in list order.
 */
using System.Collections.Generic;
using System.Linq;
using Elvora.Cad.View;
using Elvora.Robur.Notes;
using Elvora.Stg;

namespace Notes.Aggregate
{
    /// <summary>A note drawn by several views together, such as a mark and a label.</summary>
    public class AggregateNote : NoteView
    {
        public const string Caption = "Aggregate";

        public AggregateNote()
        {
            Views = new List<NoteView>();
        }

        public override string Alias
        {
            get { return Caption; }
        }

        public List<NoteView> Views { get; private set; }

        public override void Paint(CadPen pen)
        {
            foreach (NoteView view in Views)
            {
                // Each child draws from its own Note, so it is given the aggregate's Note before
                // every paint.
                view.Note = Note;
                view.Paint(pen);
            }
        }

        public override IEnumerable<IGrip> GetGrips(CadView cadView)
        {
            foreach (NoteView view in Views)
                view.Note = Note;
            // Grips at the same location are merged and the first child's is kept, so two children
            // gripping one point yield one grip.
            return Views.SelectMany(view => view.GetGrips(cadView)).GroupBy(grip => grip.Location).Select(same => same.First());
        }

        protected override void OnSaveToStg(StgNode node)
        {
            foreach (NoteView view in Views)
                view.SaveToStg(new StgNode(node, "View"));
        }

        protected override void OnLoadFromStg(StgNode node)
        {
            // Clearing first makes loading replace the list; only nodes named View are read, and
            // children for which FromStg returns null are dropped.
            Views.Clear();
            Views.AddRange(node.ValueNodes.Where(n => n.Name == "View").Select(FromStg).Where(view => view != null));
        }
    }
}
