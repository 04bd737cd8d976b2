/*
 * Passes a PluginRegistry.MenuEntry to action handlers; Entry is fixed at construction for outside
 * code.
 */
using System;

namespace PluginManagement
{
    /// <summary>The menu entry whose action runs.</summary>
    internal class MenuActionEventArgs : EventArgs
    {
        public MenuActionEventArgs(PluginRegistry.MenuEntry entry)
        {
            Entry = entry;
        }

        public PluginRegistry.MenuEntry Entry { get; private set; }
    }
}
