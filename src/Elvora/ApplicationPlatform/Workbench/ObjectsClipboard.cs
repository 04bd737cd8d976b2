using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Elvora.ApplicationEnvironment;
using Elvora.Cad.Foundation;
using Elvora.Cad.Runtime.Drawings.Top;
using Elvora.Cad.View;
using Elvora.Dwg;
using Elvora.FoundationClasses.Collections;

namespace Elvora.ApplicationPlatform.Workbench
{
    /// <summary>The clipboard of drawing entities: copies of what was copied, pasted into the active drawing.</summary>
    public class ObjectsClipboard
    {
        private static readonly ObjectsClipboard instance = new ObjectsClipboard();
        private readonly EntityCollection entities = new EntityCollection();

        public static ObjectsClipboard Instance
        {
            get { return instance; }
        }

        public EntityCollection Entities
        {
            get { return entities; }
        }

        /// <summary>Adds copies of the entities among the objects, moved by the offset along x and y.</summary>
        public void Insert(EntityCollection objects, float offset)
        {
            foreach (Entity entity in objects.OfType<Entity>())
                entities.Add(EntityCopier.Clone(entity, offset, offset));
        }

        public void Clear()
        {
            entities.Clear();
        }

        /// <summary>
        /// Pastes the entities into the active drawing count times in one transaction, each time
        /// step further along x; gives how many entities were pasted.
        /// </summary>
        public object Paste(int count, int step)
        {
            ActiveDocument document = ApplicationEnvironment.Application.Environment.ActiveShell.ActiveDocument;
            int pasted = 0;
            using (document.CreateTransaction("PASTE"))
            {
                for (int i = 0; i < count; i++)
                    pasted += Paste(document, i * step, 0).Count;
            }

            return pasted;
        }

        /// <summary>Pastes copies of the entities into the document, moved by dx and dy.</summary>
        internal IList<Entity> Paste(ActiveDocument document, double dx, double dy)
        {
            Clipboard.Transform = new PointF((float)dx, (float)dy);
            return document.ExecuteCommand("arx.copy", new SelectionSet(entities), new[] { new Vector3D(), new Vector3D(dx, dy, 0) });
        }

        public override string ToString()
        {
            return entities.Count + " entities";
        }
    }

    public static class Clipboard
    {
        /// <summary>How far the last paste moved the clipboard's entities.</summary>
        public static PointF Transform { get; internal set; }
    }

    /// <summary>The selection of the active drawing.</summary>
    public class SelectHelper
    {
        private static readonly SelectHelper instance = new SelectHelper();

        public static SelectHelper Instance
        {
            get { return instance; }
        }

        public object[] SelectedObjects
        {
            get
            {
                ActiveDocument document = ApplicationEnvironment.Application.Environment.ActiveShell.ActiveDocument;
                return document == null ? new object[0] : document.MainWorkingGroup.Selection.Cast<object>().ToArray();
            }
        }
    }
}
