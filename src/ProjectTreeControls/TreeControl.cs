/*
 * Draws a tree of PropertyNode items itself on a scrolling surface, with rows of a fixed height
 * and a fixed indent per level, both multiplied by the GUI scaling. Layout, painting, hit testing
 * and bounds all walk the nodes in the same order, starting from AutoScrollPosition.Y: roots
 * first, with each open node's children right after it. This shared order is what keeps their row
 * positions in agreement. Mouse input sets the highlighted node and opens or closes nodes from
 * their expander column. It also raises NodeClick, NodeExpand, DefaultAction and ItemDrag for the
 * owner.
 */
namespace ProjectTreeControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using PropertyEvents;
    using PropertyCollections;
    using PropertyModel;
    using Elvora.Controls.Common;

    internal class TreeControl : ScrollableControl
    {
        /// <summary>
        /// Row height and indent are in unscaled pixels, and every use multiplies them by
        /// GdiHelp.GetGuiScaling(); for example, at 1.5 a row is 24 pixels and a level is 18.
        /// </summary>
        private const int RowHeight = 16;
        private const int IndentWidth = 12;

        private PropertyNodeCollection m_Nodes;
        private PropertyNode m_HotNode;
        /// <summary>
        /// The node pressed is kept until a drag starts, a click ends the press or focus leaves;
        /// while it is set, moving out of m_MouseDownBounds raises ItemDrag.
        /// </summary>
        private PropertyNode m_MouseDownNode;
        private Point m_MouseDownPoint;
        private Rectangle m_MouseDownBounds;
        private TooltipEx m_Tooltip;
        private IContainer components;

        /// <summary>
        /// Raised on a double click; a handler sets Handled to stop the node under the pointer from
        /// opening or closing.
        /// </summary>
        public event HandledEventHandler DefaultAction;

        public event NodeEventHandler NodeClick;

        public event NodeEventHandler NodeCheck;

        public event NodeEventHandler NodeExpand;

        /// <summary>Raised when a node is pressed and the pointer moved beyond the drag distance.</summary>
        public event NodeEventHandler ItemDrag;

        public TreeControl()
        {
            m_Nodes = new PropertyNodeCollection(null);
            InitializeComponent();
        }

        public PropertyNodeCollection Nodes
        {
            get
            {
                return m_Nodes;
            }
        }

        /// <summary>The highlighted node: the one last clicked, or set here.</summary>
        public PropertyNode HotNode
        {
            get
            {
                return m_HotNode;
            }
            set
            {
                m_HotNode = value;
                // Invalidate repaints the highlight, which DrawNode draws for m_HotNode only.
                Invalidate();
            }
        }

        /// <summary>The scroll range follows the rows the expanded nodes take.</summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            int height = 0;
            LayoutNodes(m_Nodes, ref height);
            // Example: a root opened over three children, one of them opened over two closed ones,
            // gives 6 rows, 96 units, and at scaling 1.5 a scroll height of 144.
            AutoScrollMinSize = new Size(0, (int)(height * GdiHelp.GetGuiScaling()));
            base.OnLayout(e);
            Invalidate();
        }

        private void LayoutNodes(PropertyNodeCollection nodes, ref int height)
        {
            foreach (PropertyNode node in nodes)
            {
                height += RowHeight;
                if (node.Expanded)
                    LayoutNodes(node.Nodes, ref height);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // AutoScrollPosition.Y is zero or negative, so rows scrolled above the view start at
            // negative tops.
            int top = AutoScrollPosition.Y;
            using (Brush brush = new SolidBrush(ForeColor))
            {
                foreach (PropertyNode node in m_Nodes)
                    DrawNode(node, 0, ref top, GdiHelp.GetGuiScaling(), e.ClipRectangle, e.Graphics, brush);
            }
        }

        /// <summary>Hovering shows the node's tooltip; a press moved beyond the drag distance starts a drag of its node.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // A drag needs the left button still held and the pointer outside the threshold
            // rectangle around the press.
            if (m_MouseDownNode != null && e.Button == MouseButtons.Left && !m_MouseDownBounds.Contains(e.Location))
            {
                PropertyNode node = m_MouseDownNode;
                // The field is cleared before the event is raised, so one press starts at most one
                // drag; the tooltip step is then skipped.
                m_MouseDownNode = null;
                if (ItemDrag != null)
                    ItemDrag(this, new PropertyNodeEventArgs(node));
                return;
            }

            PropertyNode hovered = GetNodeAt(e.Location);
            string tip = hovered == null ? null : hovered.ToolTip;
            // With no node or no tip, the wanted text is empty, and the tooltip is set only when
            // its text changes.
            if (m_Tooltip.GetToolTip(this) != (tip ?? ""))
                m_Tooltip.SetToolTip(this, tip);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            m_MouseDownNode = GetNodeAt(e.Location);
            m_MouseDownPoint = e.Location;
            Size drag = SystemInformation.DragSize;
            // Example: a DragSize of 4 by 4 and a press at (100, 50) give a 4 by 4 rectangle from
            // (98, 48); Contains leaves out the right edge, so x = 102 already counts as outside.
            m_MouseDownBounds = new Rectangle(e.X - drag.Width / 2, e.Y - drag.Height / 2, drag.Width, drag.Height);
        }

        /// <summary>
        /// A click on a node's expander opens or closes it; elsewhere on a node it highlights the
        /// node, and the left button raises NodeClick.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            PropertyNode node = GetNodeAt(e.Location);
            m_MouseDownNode = null;
            if (node != null)
            {
                Rectangle bounds = GetNodeBounds(node);
                // GetNodeBounds starts one indent past the node's own level, so the column just
                // before it holds the expander DrawNode draws; at scaling 1 a root's expander
                // column runs from 0 to 12.
                int expander = bounds.X - (int)(IndentWidth * GdiHelp.GetGuiScaling());
                // Only nodes with children have an expander; a click in that column on a leaf
                // highlights the leaf instead.
                if (node.Nodes.Count > 0 && e.X >= expander && e.X < bounds.X)
                    ToggleNode(node);
                else
                {
                    // Any button highlights the node, but only the left one raises NodeClick.
                    HotNode = node;
                    if (e.Button == MouseButtons.Left && NodeClick != null)
                        NodeClick(this, new PropertyNodeEventArgs(node));
                }
            }

            // The base call comes last, so MouseClick handlers, and overrides that call base
            // first, see HotNode already set to the clicked node.
            base.OnMouseClick(e);
        }

        /// <summary>A double click runs the default action; unless a handler did it, the node under the pointer opens or closes.</summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            HandledEventArgs handled = new HandledEventArgs();
            if (DefaultAction != null)
                DefaultAction(this, handled);
            // EventArgs carries no location, so the pointer's screen position is turned into
            // client coordinates.
            PropertyNode node = GetNodeAt(PointToClient(MousePosition));
            if (!handled.Handled && node != null && node.Nodes.Count > 0)
                ToggleNode(node);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_Tooltip.SetToolTip(this, null);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Losing focus drops a pending press, so a later move cannot start a drag.
            m_MouseDownNode = null;
        }

        private void DrawNode(PropertyNode node, int level, ref int top, float scale, Rectangle clip, Graphics graphics, Brush brush)
        {
            int height = (int)(RowHeight * scale), indent = (int)(IndentWidth * scale);
            Rectangle row = new Rectangle(0, top, Width, height);
            // top advances for every row, drawn or not, so rows below the clip still get their
            // right positions.
            top += height;
            if (row.IntersectsWith(clip))
            {
                int x = level * indent;
                if (node.Nodes.Count > 0)
                {
                    // The 8 by 8 box is centered in the node's level column: for a root at scaling
                    // 1 it starts at x 2, 4 pixels below the row's top.
                    Rectangle box = new Rectangle(x + indent / 2 - 4, row.Y + height / 2 - 4, 8, 8);
                    graphics.DrawRectangle(SystemPens.GrayText, box);
                    // The horizontal line always shows; for a closed node the vertical line is
                    // added to make a plus, so an open node shows a minus.
                    graphics.DrawLine(SystemPens.WindowText, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
                    if (!node.Expanded)
                        graphics.DrawLine(SystemPens.WindowText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
                }

                // Past the expander column come the highlight, a square image as wide as the row
                // is high, and the text 2 pixels after the image, centered vertically by the font
                // height.
                x += indent;
                if (node == m_HotNode)
                    graphics.FillRectangle(SystemBrushes.Highlight, new Rectangle(x, row.Y, Width - x, height));
                if (node.Image != null)
                    graphics.DrawImage(node.Image, new Rectangle(x, row.Y, height, height));
                Font font = node.Font ?? Font;
                graphics.DrawString(node.Text, font, node == m_HotNode ? SystemBrushes.HighlightText : brush, x + height + 2, row.Y + (height - font.Height) / 2);
            }

            // The children of an open node are walked even when its own row is clipped, since they
            // may fall inside the clip.
            if (node.Expanded)
            {
                foreach (PropertyNode child in node.Nodes)
                    DrawNode(child, level + 1, ref top, scale, clip, graphics, brush);
            }
        }

        public PropertyNode GetNodeAt(Point point)
        {
            int top = AutoScrollPosition.Y;
            foreach (PropertyNode node in m_Nodes)
            {
                PropertyNode found = FindNodeAt(node, ref top, GdiHelp.GetGuiScaling(), point);
                if (found != null)
                    return found;
            }

            return null;
        }

        private PropertyNode FindNodeAt(PropertyNode node, ref int top, float scale, Point point)
        {
            int height = (int)(RowHeight * scale);
            // A node matches when the point's y falls in its row; x is not checked, so the whole
            // width, indent included, belongs to the row.
            if (point.Y >= top && point.Y < top + height)
                return node;
            top += height;
            if (node.Expanded)
            {
                foreach (PropertyNode child in node.Nodes)
                {
                    PropertyNode found = FindNodeAt(child, ref top, scale, point);
                    if (found != null)
                        return found;
                }
            }

            return null;
        }

        /// <summary>Opens the node's parents and scrolls the node's row into the visible part.</summary>
        public void ScrollNodeIntoView(PropertyNode node)
        {
            for (PropertyNode parent = node.Parent; parent != null; parent = parent.Parent)
                parent.Expanded = true;
            // Layout runs first so the scroll range covers the rows just opened before the node's
            // row is measured.
            PerformLayout();
            Rectangle bounds = GetNodeBounds(node);
            if (bounds.Top < 0 || bounds.Bottom > ClientSize.Height)
                AutoScrollPosition = new Point(0, bounds.Top - AutoScrollPosition.Y);
            Invalidate();
        }

        /// <summary>The node's row from its text's start, in client coordinates; empty when a closed parent hides it.</summary>
        public Rectangle GetNodeBounds(PropertyNode node)
        {
            int top = AutoScrollPosition.Y;
            foreach (PropertyNode root in m_Nodes)
            {
                // The last argument says every parent so far is open; a null result means the node
                // was not under this root, and a node found nowhere gets Rectangle.Empty.
                Rectangle? bounds = FindNodeBounds(root, node, ref top, GdiHelp.GetGuiScaling(), true);
                if (bounds.HasValue)
                    return bounds.Value;
            }

            return Rectangle.Empty;
        }

        private Rectangle? FindNodeBounds(PropertyNode node, PropertyNode target, ref int top, float scale, bool expanded)
        {
            int height = (int)(RowHeight * scale);
            if (node == target)
            {
                // A node under a closed parent ends the search with an empty rectangle rather than
                // null.
                if (!expanded)
                    return Rectangle.Empty;
                // The level counts the node and all its parents, so a root starts one indent in,
                // past its expander column.
                int level = 1;
                for (PropertyNode parent = node.Parent; parent != null; parent = parent.Parent)
                    level++;
                int x = (int)(level * IndentWidth * scale);
                return new Rectangle(x, top, Width - x, height);
            }

            // top moves only for rows that show, while the children of closed nodes are still
            // searched so a hidden target can be found.
            if (expanded)
                top += height;
            foreach (PropertyNode child in node.Nodes)
            {
                Rectangle? bounds = FindNodeBounds(child, target, ref top, scale, expanded && node.Expanded);
                if (bounds.HasValue)
                    return bounds;
            }

            return null;
        }

        private void ToggleNode(PropertyNode node)
        {
            node.Expanded = !node.Expanded;
            // NodeExpand is raised only on opening, not on closing.
            if (node.Expanded && NodeExpand != null)
                NodeExpand(this, new PropertyNodeEventArgs(node));
            // Layout updates the scroll range for the rows added or removed, and repaints.
            PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// ResizeRedraw is set because rows and the highlight span the full Width; the tooltip is
        /// held in components and disposed with the control.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            m_Tooltip = new TooltipEx(components);
            AutoScroll = true;
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
            DoubleBuffered = true;
            ResizeRedraw = true;
            Scroll += ScrollBar_Scroll;
        }

        private void ScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Rows are drawn relative to AutoScrollPosition, so a scroll needs a full repaint.
            Invalidate();
        }
    }
}
