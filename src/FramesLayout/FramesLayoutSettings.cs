/*
 * Holds a saved window layout as a list of frame entries, each recording a content class name, a
 * state string, a visibility flag and an optional creator node. Entries read and write themselves
 * as child nodes of an Stg tree. Three small matcher classes hold a target in public fields, which
 * the caller sets before use, and test one entry against it. Each test has the shape of a
 * Predicate<FrameEntry>.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Stg;

namespace FramesLayout
{
    internal partial class FramesLayoutSettings : IFramesLayoutSettings, IStgSerializable
    {
        private List<FramesLayoutSettings.FrameEntry> entries;

        [DebuggerDisplay("Class = {Class}, Frame = {Frame}")]
        public partial class FrameEntry : IStgSerializable
        {
            private bool isVisible;

            private string className;

            private string state;

            private StgNode creator;

            public void LoadFromStg(StgNode stgNode)
            {
                // Unknown child names are skipped, so a missing "Class", "State" or "Visible" leaves the
                // field at whatever it held before loading.
                foreach (StgNode child in stgNode.ValueNodes)
                {
                    switch (child.Name)
                    {
                        case "Class":
                            this.className = child.Value;
                            break;
                        case "State":
                            this.state = child.Value;
                            break;
                        case "Visible":
                            // bool.Parse accepts only True or False, in any letter case, and
                            // throws otherwise; the bool.ToString output written by SaveToStg
                            // reads back here.
                            this.isVisible = bool.Parse(child.Value);
                            break;
                        case "Creator":
                            this.creator = new StgNode(child);
                            break;
                    }
                }
            }

            public void SaveToStg(StgNode parentNode)
            {
                new StgNode(parentNode, "Class").Value = this.className;
                new StgNode(parentNode, "State").Value = this.state;
                new StgNode(parentNode, "Visible").Value = this.isVisible.ToString();
                // With no creator the node is left out, so a later load leaves creator at whatever
                // it held before.
                if (this.creator != null)
                {
                    new StgNode(this.creator).SetParent(parentNode);
                }
            }
        }

        private sealed class DocumentFrameMatcher
        {
            public bool MatchesDocumentEntry(FramesLayoutSettings.FrameEntry entry)
            {
                // An entry matches when its host frame for this document is the target frame, or
                // its own document is the target document. In both cases its class must also be
                // one of the two view content classes.
                return (this.frame == entry.FindHostFrame(this.document as Control) || this.document == entry.GetDocument()) && (entry.Class == "ViewContent" || entry.Class == "MapViewContent");
            }

            public IFramableDocumentWindow document;

            public IDocumentWindowFrame frame;
        }

        private sealed class FrameMatcher
        {
            public bool MatchesFrameEntry(FramesLayoutSettings.FrameEntry entry)
            {
                return this.frame == entry.FindHostFrame(entry.GetDocument() as Control);
            }

            public IDocumentWindowFrame frame;
        }

        private sealed class ClassIdMatcher
        {
            public bool MatchesClassIdEntry(FramesLayoutSettings.FrameEntry entry)
            {
                // String equality here is ordinal and case-sensitive; a null classId matches only
                // entries whose Class is null.
                return entry.Class == this.classId;
            }

            public string classId;
        }
    }
}
