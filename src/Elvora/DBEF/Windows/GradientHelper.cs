using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Elvora.Controls.Common;

namespace Elvora.DBEF.Windows
{
    /// <summary>A gradient that runs from left to right when Horizontalling, else from top to bottom.</summary>
    public class ElvoraGradientItem : GradientItemColors
    {
        public bool Horizontalling { get; set; }
    }

    /// <summary>The gradients of an item, by the name of the part they fill.</summary>
    public class ElvoraGradientItems : Dictionary<string, ElvoraGradientItem>
    {
    }

    public static class GradientHelper
    {
        /// <summary>
        /// Fills the rectangle with each gradient, leaving out the given fraction of it at the start
        /// of the gradient's direction: 0.5 of a horizontal gradient fills the right half.
        /// </summary>
        public static void DrawGradientRectangleS(Graphics g, Rectangle rect, float offset, ElvoraGradientItems items)
        {
            foreach (ElvoraGradientItem item in items.Values)
            {
                RectangleF part = item.Horizontalling
                    ? new RectangleF(rect.X + rect.Width * offset, rect.Y, rect.Width * (1 - offset), rect.Height)
                    : new RectangleF(rect.X, rect.Y + rect.Height * offset, rect.Width, rect.Height * (1 - offset));
                using (LinearGradientBrush brush = new LinearGradientBrush(part, item.StartColor, item.StopColor,
                    item.Horizontalling ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical))
                {
                    g.FillRectangle(brush, part);
                }
            }
        }
    }
}
