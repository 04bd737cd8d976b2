/*
 * Adds a rounded-rectangle drawing helper to Graphics, building the outline with
 * Theming.PathFactory.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Elvora.Robur
{
    internal static class GraphicsExtensions
    {
        /// <summary>Fills a rectangle with rounded corners and draws its outline.</summary>
        public static void DrawRounded(this Graphics g, int x, int y, int width, int height, int radius, Pen pen, Color fill)
        {
            // The path and brush are disposed after use. The fill is painted before the outline,
            // so the pen's stroke stays on top.
            using (GraphicsPath path = Theming.PathFactory.CreateRoundedPath(new Rectangle(x, y, width, height), radius))
            using (Brush brush = new SolidBrush(fill))
            {
                g.FillPath(brush, path);
                g.DrawPath(pen, path);
            }
        }
    }
}
