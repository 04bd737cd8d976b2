using System;

namespace PluginManagement
{
    /// <summary>The commands that plugins offer, as menu entries.</summary>
    internal class PluginRegistry
    {
        /// <summary>One command of a menu: its text, whether it is marked selected, and its action.</summary>
        internal class MenuEntry
        {
            private readonly EventHandler<MenuActionEventArgs> action;

            public MenuEntry(string text, EventHandler<MenuActionEventArgs> action)
            {
                Text = text;
                this.action = action;
            }

            public string Text { get; private set; }

            public bool Selected { get; set; }

            public void Execute(object sender)
            {
                action(sender, new MenuActionEventArgs(this));
            }
        }
    }
}
