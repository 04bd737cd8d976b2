using System;
using System.Collections.Generic;

namespace PluginManagement
{
    /// <summary>The entries of a menu being made; handlers add theirs.</summary>
    internal class CreateMenuEventArgs : EventArgs
    {
        private readonly List<PluginRegistry.MenuEntry> entries = new List<PluginRegistry.MenuEntry>();

        public List<PluginRegistry.MenuEntry> Entries
        {
            get { return entries; }
        }
    }
}
