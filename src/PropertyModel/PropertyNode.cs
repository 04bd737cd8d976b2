using System.Drawing;
using PropertyCollections;

namespace PropertyModel
{
    /// <summary>
    /// A node of a tree: its text, image, font and tooltip, whether its children show, and the
    /// kind (Id) and argument (Args) that name what it stands for.
    /// </summary>
    internal class PropertyNode
    {
        public PropertyNode(string id, string args)
        {
            Id = id;
            Args = args;
            Nodes = new PropertyNodeCollection(this);
        }

        public string Id { get; private set; }

        public string Args { get; private set; }

        public string Text { get; set; }

        public Image Image { get; set; }

        /// <summary>The font the text is drawn in; null for the tree's own.</summary>
        public Font Font { get; set; }

        public string ToolTip { get; set; }

        public bool Expanded { get; set; }

        public object Tag { get; set; }

        public PropertyNode Parent { get; internal set; }

        public PropertyNodeCollection Nodes { get; private set; }
    }
}
