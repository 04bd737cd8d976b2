namespace ProjectTreeControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using aq;
    using PropertyCollections;
    using PropertyModel;
    using Elvora.Controls.Common;

    /// <summary>
    /// Owner-drawn tree built on ScrollableControl. Layout, painting and hit testing for the nodes
    /// all come from the overrides and helpers below.
    /// </summary>
    internal class TreeControl : ScrollableControl
    {
        /// <summary>
        /// Unscaled sizes. The drawing and hit-test helpers get a float scale alongside these
        /// sizes.
        /// </summary>
        private const int RowHeight = 16;
        private const int IndentWidth = 12;

        private PropertyNodeCollection m_Nodes;
        private PropertyNode m_HotNode;
        /// <summary>
        /// The press is recorded across events so that a later move or click can be compared with
        /// the node, point and bounds where it started.
        /// </summary>
        private PropertyNode m_MouseDownNode;
        private Point m_MouseDownPoint;
        private Rectangle m_MouseDownBounds;
        private TooltipEx m_Tooltip;
        private IContainer components;

        /// <summary>
        /// Because this is a HandledEventHandler, a subscriber can set Handled to report that it
        /// has already performed the default action.
        /// </summary>
        public event HandledEventHandler DefaultAction;

        public event NodeEventHandler NodeClick;

        public event NodeEventHandler NodeCheck;

        public event NodeEventHandler NodeExpand;

        public TreeControl()
        {
        }

        public PropertyNodeCollection Nodes
        {
            get
            {
                return null;
            }
        }

        public PropertyNode HotNode
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
        }

        private void LayoutNodes(PropertyNodeCollection nodes, ref int height)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
        }

        protected override void OnDoubleClick(EventArgs e)
        {
        }

        protected override void OnMouseLeave(EventArgs e)
        {
        }

        protected override void OnLeave(EventArgs e)
        {
        }

        /// <summary>
        /// top is passed by ref so each call moves the caller's vertical position past the rows it
        /// used. FindNodeAt and FindNodeBounds follow the same pattern.
        /// </summary>
        private void DrawNode(PropertyNode node, int level, ref int top, float scale, Rectangle clip, Graphics graphics, Brush brush)
        {
        }

        public PropertyNode GetNodeAt(Point point)
        {
            return null;
        }

        private PropertyNode FindNodeAt(PropertyNode node, ref int top, float scale, Point point)
        {
            return null;
        }

        public void ScrollNodeIntoView(PropertyNode node)
        {
        }

        public Rectangle GetNodeBounds(PropertyNode node)
        {
            return Rectangle.Empty;
        }

        /// <summary>
        /// The nullable result keeps null available for a search miss, distinct from
        /// Rectangle.Empty.
        /// </summary>
        private Rectangle? FindNodeBounds(PropertyNode node, PropertyNode target, ref int top, float scale, bool expanded)
        {
            return null;
        }

        private void ToggleNode(PropertyNode node)
        {
        }

        protected override void Dispose(bool disposing)
        {
        }

        private void InitializeComponent()
        {
        }

        private void ScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
        }
    }
}
