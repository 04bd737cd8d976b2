using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Docking;
using DockWindows;
using ToolWindows;
using Elvora.Robur.UI;

namespace CommonWindows
{
    /// <summary>
    /// The tool windows of the main window, by id, and the docking areas at its left, right and
    /// bottom sides that hold them.
    /// </summary>
    internal class CommonWindowManager
    {
        private readonly Dictionary<string, ICommonWindow> windows = new Dictionary<string, ICommonWindow>();
        private readonly Dictionary<ToolWindowDocking, DockingArea> areas = new Dictionary<ToolWindowDocking, DockingArea>();

        /// <summary>
        /// Adds the areas to the host; the bottom one between the side ones, which take the full
        /// height.
        /// </summary>
        public CommonWindowManager(Control host)
        {
            foreach (ToolWindowDocking side in new[] { ToolWindowDocking.Bottom, ToolWindowDocking.Right, ToolWindowDocking.Left })
            {
                areas.Add(side, new DockingArea(this, host, side));
            }
        }

        /// <summary>Raised when a document's work starts, which folds the areas that auto-hide.</summary>
        public event CancelEventHandler DieselStarting;

        public IDictionary<string, ICommonWindow> Windows
        {
            get { return windows; }
        }

        public ICommonWindow this[string id]
        {
            get { return windows[id]; }
        }

        public DockingArea GetArea(ToolWindowDocking docking)
        {
            return areas[docking];
        }

        public ICommonWindow Add(string id, ToolWindowInfo info, ToolWindowDocking docking)
        {
            WindowEntry window = new WindowEntry(this, id, info, docking);
            windows.Add(id, window);
            return window;
        }

        public void OnDieselStarting()
        {
            if (DieselStarting != null)
            {
                DieselStarting(this, new CancelEventArgs());
            }
        }
    }
}
