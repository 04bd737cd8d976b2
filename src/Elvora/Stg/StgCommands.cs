using System.Collections.Generic;
using Elvora.ApplicationEnvironment;
using Elvora.ApplicationPlatform.Workbench;
using Elvora.Cad.Foundation;
using Elvora.Cad.Runtime.Drawings.Top;
using Elvora.Cad.View;
using Elvora.Dwg;
using Elvora.FoundationClasses.Collections;

namespace Elvora.Stg
{
    /// <summary>
    /// The editing commands on the selection of the active drawing: the clipboard, erasing, and
    /// moving or copying from the pointer's first point to its second.
    /// </summary>
    public static class StgCommands
    {
        private static ActiveDocument Document
        {
            get { return ApplicationEnvironment.Application.Environment.ActiveShell.ActiveDocument; }
        }

        private static CadView View
        {
            get { return (CadView)ApplicationEnvironment.Application.Environment.ActiveWindow.ActiveView; }
        }

        /// <summary>The clipboard gets copies of the selection in place of what it held.</summary>
        public static void Copy()
        {
            EntityCollection selected = new EntityCollection();
            foreach (object item in Document.MainWorkingGroup.Selection)
                selected.Add(item);
            ObjectsClipboard.Instance.Clear();
            ObjectsClipboard.Instance.Insert(selected, 0f);
        }

        /// <summary>The selection is erased in one transaction.</summary>
        public static void Delete()
        {
            ActiveDocument document = Document;
            using (document.CreateTransaction("ERASE"))
                document.ExecuteCommand("arx.erase", new SelectionSet(document.MainWorkingGroup.Selection), new Vector3D[0]);
            document.MainWorkingGroup.Selection.Clear();
        }

        /// <summary>Pastes the clipboard moved from the pointer's first point to its second, or in place without two points.</summary>
        public static void Paste()
        {
            List<Vector3D> points = View.Pointer;
            bool moved = points.Count >= 2;
            Paste(moved ? points[1].X - points[0].X : 0, moved ? points[1].Y - points[0].Y : 0, false);
        }

        /// <summary>Pastes the clipboard where it was copied from.</summary>
        public static void PasteHere()
        {
            Paste(0, 0, false);
        }

        /// <summary>Pastes the clipboard in place and selects what was pasted instead of the selection.</summary>
        public static void PasteSpecial()
        {
            Paste(0, 0, true);
        }

        public static bool GroupMove()
        {
            return Group("arx.move");
        }

        public static bool GroupCopy()
        {
            return Group("arx.copy");
        }

        private static void Paste(double dx, double dy, bool select)
        {
            ActiveDocument document = Document;
            IList<Entity> pasted;
            using (document.CreateTransaction("PASTE"))
                pasted = ObjectsClipboard.Instance.Paste(document, dx, dy);
            if (select)
                View.Select(pasted);
        }

        /// <summary>Runs the command on the selection with the pointer's points; false when it held no entity.</summary>
        private static bool Group(string command)
        {
            ActiveDocument document = Document;
            return document.ExecuteCommand(command, new SelectionSet(document.MainWorkingGroup.Selection), View.Pointer.ToArray()).Count > 0;
        }
    }
}
