/*
 * A left press on an edge zone first lets BeforeTrack cancel the drag. Otherwise the press stores
 * the column, x and width in tracked, trackStart and trackWidth, each move recomputes the width
 * from them, and the release clears tracked. Painting walks the columns left to right, each
 * starting where the previous width ended, and ColumnAt walks them the same way, so drawing and
 * hit tests agree.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Elvora.Controls.Common
{
    /// <summary>
    /// A row of column captions over a list: a click on a caption raises Click with its index, a
    /// drag on a column's right edge changes its width and raises ItemChanged.
    /// </summary>
    public class HeaderControl : Control
    {
        /// <summary>
        /// Half the width, in pixels, of the zone around a right edge that counts as that edge.
        /// Twice this value is the smallest width a drag can set.
        /// </summary>
        private const int Grip = 3;
        private readonly List<HeaderColumn> columns = new List<HeaderColumn>();
        private Color startColor = SystemColors.ControlLightLight;
        private Color endColor = SystemColors.Control;
        private Color borderColor = SystemColors.ControlDark;
        private HeaderColumn tracked;
        private int trackStart;
        private int trackWidth;

        public HeaderControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Height = Font.Height + 8;
        }

        /// <summary>
        /// Hides Control.Click so that subscribers receive the column index.
        /// </summary>
        public new event HeaderControlEventHandler Click;

        public event HeaderControlEventHandler ItemChanged;

        public event HeaderControlCancelEventHandler BeforeTrack;

        public IList<HeaderColumn> Columns
        {
            get { return columns; }
        }

        public Color BackgroundGradientStartColor
        {
            get { return startColor; }
            set { startColor = value; Invalidate(); }
        }

        public Color BackgroundGradientEndColor
        {
            get { return endColor; }
            set { endColor = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public void AddRangeItems(string[] texts)
        {
            // Indexes continue from the current count: with two columns, adding A and B gives them
            // indexes 2 and 3.
            foreach (string text in texts)
                columns.Add(new HeaderColumn(this, columns.Count, text));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            // A zero-size area is skipped because LinearGradientBrush throws on an empty
            // rectangle.
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            using (Brush ground = new LinearGradientBrush(bounds, startColor, endColor, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(ground, bounds);
            using (Pen border = new Pen(borderColor))
            {
                e.Graphics.DrawLine(border, 0, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
                int left = 0;
                foreach (HeaderColumn column in columns)
                {
                    Rectangle cell = new Rectangle(left + 4, 0, column.Width - 8, bounds.Height);
                    TextRenderer.DrawText(e.Graphics, column.Text, Font, cell, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                    left += column.Width;
                    // The separator is drawn one pixel inside each column's right edge, from 3
                    // pixels below the top to 4 above the bottom.
                    e.Graphics.DrawLine(border, left - 1, 3, left - 1, bounds.Bottom - 4);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            HeaderColumn edge = ColumnAt(e.X, true);
            if (e.Button != MouseButtons.Left || edge == null)
                return;
            HeaderControlCancelEventArgs args = new HeaderControlCancelEventArgs(edge.Index);
            if (BeforeTrack != null)
                BeforeTrack(this, args);
            if (args.Cancel)
                return;
            tracked = edge;
            // The start point and width are kept so that each move sets the width from the whole
            // displacement.
            trackStart = e.X;
            trackWidth = edge.Width;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (tracked == null)
            {
                Cursor = ColumnAt(e.X, true) != null ? Cursors.VSplit : Cursors.Default;
                return;
            }

            // Example: width 100 pressed at x 100; moving to 130 gives 130, and moving to 0 gives
            // Max(6, 0) = 6.
            tracked.Width = System.Math.Max(2 * Grip, trackWidth + e.X - trackStart);
            if (ItemChanged != null)
                ItemChanged(this, new HeaderControlEventArgs(tracked.Index));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (tracked != null)
            {
                // Releasing after a drag press never raises Click, even if the mouse did not move.
                tracked = null;
                return;
            }

            HeaderColumn column = ColumnAt(e.X, false);
            if (e.Button == MouseButtons.Left && column != null && Click != null)
                Click(this, new HeaderControlEventArgs(column.Index));
        }

        /// <summary>The column under x, or with edge set the column whose right edge is at x.</summary>
        private HeaderColumn ColumnAt(int x, bool edge)
        {
            int left = 0;
            foreach (HeaderColumn column in columns)
            {
                int right = left + column.Width;
                // Example with widths 100 and 80: the edge test matches the first column for x 97
                // to 103 and the second for 177 to 183. The plain test gives the first column for
                // 0 to 96 and the second for 100 to 176, and null in the gaps.
                if (edge ? System.Math.Abs(x - right) <= Grip : x >= left && x < right - Grip)
                    return column;
                left = right;
            }

            return null;
        }
    }
}
