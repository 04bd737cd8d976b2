using System.Collections.ObjectModel;
using PropertyModel;

namespace PropertyCollections
{
    /// <summary>The child nodes of a node, or the top nodes of a tree; each added node takes the owner as its parent.</summary>
    internal class PropertyNodeCollection : Collection<PropertyNode>
    {
        private readonly PropertyNode owner;

        public PropertyNodeCollection(PropertyNode owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, PropertyNode item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }
}
