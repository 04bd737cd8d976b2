using System.Drawing;
using Elvora.Cad.Foundation;

namespace Elvora.DBEF.Windows
{
    /// <summary>A drawing surface of the status bar parts, made from the Graphics it draws on.</summary>
    public class ElvoraCadS
    {
        private ElvoraCadS(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }

        public static explicit operator ElvoraCadS(Graphics graphics)
        {
            return new ElvoraCadS(graphics);
        }
    }

    public static class ElvoraStatusBarButtonDropDown
    {
        /// <summary>A small downward triangle in the middle of the rectangle.</summary>
        public static void DrawDropDownArrowS(ElvoraCadS surface, RectangleD rect)
        {
            float x = (float)(rect.X + rect.Width / 2);
            float y = (float)(rect.Y + rect.Height / 2);
            surface.Graphics.FillPolygon(SystemBrushes.ControlText, new[] { new PointF(x - 3, y - 1), new PointF(x + 3, y - 1), new PointF(x, y + 2) });
        }
    }
}
