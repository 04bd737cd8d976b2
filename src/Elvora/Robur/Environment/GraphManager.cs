using System.Collections.Generic;
using System.Drawing;

namespace Elvora.Robur.Environment
{
    /// <summary>
    /// The colours of the user interface by palette and index, with cached brushes and pens.
    /// Index 25 lines, 29 text, 36 panel ground, 50/51 list ground/text, 60 header and footer
    /// ground, 80-82 header gradient start/border/text, 90/91 selection border/fill.
    /// </summary>
    public class GraphManager
    {
        private static readonly Dictionary<int, Color> light = new Dictionary<int, Color>
        {
            { 25, Color.FromArgb(182, 182, 182) },
            { 29, Color.FromArgb(30, 30, 30) },
            { 36, Color.White },
            { 50, Color.White },
            { 51, Color.FromArgb(64, 64, 64) },
            { 60, Color.FromArgb(225, 225, 225) },
            { 80, Color.FromArgb(250, 250, 250) },
            { 81, Color.FromArgb(128, 128, 128) },
            { 82, Color.Black },
            { 90, Color.FromArgb(51, 153, 255) },
            { 91, Color.FromArgb(204, 232, 255) },
        };

        private readonly Dictionary<uint, Brush> brushes = new Dictionary<uint, Brush>();
        private readonly Dictionary<uint, Pen> pens = new Dictionary<uint, Pen>();

        /// <summary>The palette in use; there is one, the light palette 0.</summary>
        public uint Palette { get; set; }

        public uint GetColor(uint palette, int index)
        {
            Color color;
            return (uint)(light.TryGetValue(index, out color) ? color : Color.Gray).ToArgb();
        }

        public Brush GetSolidBrush(uint color)
        {
            Brush brush;
            if (!brushes.TryGetValue(color, out brush))
                brushes[color] = brush = new SolidBrush(Color.FromArgb((int)color));
            return brush;
        }

        public Brush GetSolidBrush(uint palette, int index)
        {
            return GetSolidBrush(GetColor(palette, index));
        }

        public Pen GetPen(uint palette, int index)
        {
            uint color = GetColor(palette, index);
            Pen pen;
            if (!pens.TryGetValue(color, out pen))
                pens[color] = pen = new Pen(Color.FromArgb((int)color));
            return pen;
        }

        /// <summary>Paints the ground of an element of the palette.</summary>
        public bool Draw(Graphics g, Rectangle bounds, int element, object state)
        {
            g.FillRectangle(GetSolidBrush(Palette, element), bounds);
            return true;
        }

        /// <summary>The inner area of an element, inside its one-pixel edge.</summary>
        public Rectangle Trace(int element, Rectangle bounds)
        {
            bounds.Inflate(-1, -1);
            return bounds;
        }
    }
}
