using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cad.Pages;
using CommonWindows;
using Elvora.ApplicationPlatform;
using Elvora.Robur.UI;
using Elvora.Stg;

namespace FramesLayout
{
    /// <summary>
    /// One entry a frame: a tool window (its id, the side it is docked to, whether it is open), a
    /// docking area ("DockingArea", its side, whether it stays open rather than auto-hiding) or a
    /// document's page ("ViewContent", the document's id, its layout as the creator node).
    /// </summary>
    internal partial class FramesLayoutSettings
    {
        private const string AreaClass = "DockingArea";

        private const string DocumentClass = "ViewContent";

        public FramesLayoutSettings()
        {
            entries = new List<FrameEntry>();
        }

        public void LoadFromStg(StgNode node)
        {
            entries.Clear();
            foreach (StgNode child in node.ValueNodes)
            {
                FrameEntry entry = new FrameEntry();
                entry.LoadFromStg(child);
                entries.Add(entry);
            }
        }

        public void SaveToStg(StgNode node)
        {
            foreach (FrameEntry entry in entries)
            {
                entry.SaveToStg(new StgNode(node, "Frame"));
            }
        }

        /// <summary>Takes the layout of the tool windows and of their docking areas as it is now.</summary>
        public void Scrape(CommonWindowManager manager)
        {
            entries.RemoveAll(entry => entry.Class != DocumentClass);
            foreach (KeyValuePair<string, ICommonWindow> window in manager.Windows)
            {
                entries.Add(new FrameEntry(window.Key, window.Value.DockingFrame.ToString(), window.Value.IsVisible));
            }
            foreach (ToolWindowDocking side in new[] { ToolWindowDocking.Left, ToolWindowDocking.Right, ToolWindowDocking.Bottom })
            {
                entries.Add(new FrameEntry(AreaClass, side.ToString(), !manager.GetArea(side).IsAutoHide));
            }
        }

        /// <summary>
        /// Docks and shows or hides each tool window as kept, then folds the areas kept
        /// auto-hiding; a window without an entry stays as it is.
        /// </summary>
        public void Apply(CommonWindowManager manager)
        {
            foreach (KeyValuePair<string, ICommonWindow> window in manager.Windows)
            {
                FrameEntry entry = entries.Find(new ClassIdMatcher { classId = window.Key }.MatchesClassIdEntry);
                if (entry != null)
                {
                    window.Value.DockingFrame = (ToolWindowDocking)Enum.Parse(typeof(ToolWindowDocking), entry.State);
                    window.Value.IsVisible = entry.IsVisible;
                }
            }
            foreach (FrameEntry entry in entries.FindAll(new ClassIdMatcher { classId = AreaClass }.MatchesClassIdEntry))
            {
                manager.GetArea((ToolWindowDocking)Enum.Parse(typeof(ToolWindowDocking), entry.State)).IsAutoHide = !entry.IsVisible;
            }
        }

        /// <summary>
        /// The page's storage keeps the layout of the page in the entry of its document, over the
        /// one kept before; a storage that keeps nothing leaves the entry as it is.
        /// </summary>
        public void Scrape(string document, PageWindowFrame page)
        {
            FrameEntry kept = FindDocument(document);
            StgNode layout = new StgNode(null, "Creator");
            if (page.LayoutStorage.Scrape(layout, kept == null ? null : kept.Creator, page) && layout.ValueNodes.Any())
            {
                entries.Remove(kept);
                entries.Add(new FrameEntry(DocumentClass, document, true, layout));
            }
        }

        /// <summary>The page's storage gives the page the layout kept for its document, if any.</summary>
        public void Apply(string document, PageWindowFrame page)
        {
            FrameEntry kept = FindDocument(document);
            page.LayoutStorage.Applay(kept == null ? null : kept.Creator, page);
        }

        private FrameEntry FindDocument(string document)
        {
            return entries.Find(entry => entry.Class == DocumentClass && entry.State == document);
        }

        public partial class FrameEntry
        {
            public FrameEntry()
            {
            }

            public FrameEntry(string className, string state, bool isVisible, StgNode creator = null)
            {
                this.className = className;
                this.state = state;
                this.isVisible = isVisible;
                this.creator = creator;
            }

            public string Class
            {
                get { return className; }
            }

            public string State
            {
                get { return state; }
            }

            public bool IsVisible
            {
                get { return isVisible; }
            }

            public StgNode Creator
            {
                get { return creator; }
            }

            /// <summary>The frame of the control, or of the nearest control holding it that has one.</summary>
            public IDocumentWindowFrame FindHostFrame(Control control)
            {
                for (; control != null; control = control.Parent)
                {
                    IDocumentWindowFrame frame = control.Tag as IDocumentWindowFrame;
                    if (frame != null)
                    {
                        return frame;
                    }
                }
                return null;
            }

            /// <summary>The open document window whose id the entry's state holds, or null.</summary>
            public IFramableDocumentWindow GetDocument()
            {
                App.Project.ProjectHost project = Elvora.Robur.Environment.Environment.App.Project as App.Project.ProjectHost;
                return project == null || state == null ? null : project[state] as IFramableDocumentWindow;
            }
        }
    }
}
