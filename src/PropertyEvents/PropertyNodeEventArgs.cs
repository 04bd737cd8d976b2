using System;
using PropertyModel;

namespace PropertyEvents
{
    /// <summary>The node an event of a tree is about.</summary>
    internal class PropertyNodeEventArgs : EventArgs
    {
        public PropertyNodeEventArgs(PropertyNode node)
        {
            Node = node;
        }

        public PropertyNode Node { get; private set; }
    }
}
