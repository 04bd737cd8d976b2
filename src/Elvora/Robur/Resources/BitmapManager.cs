/*
 * Draws the compass image the first time it is asked for with a given ResourceFolder, and returns
 * the same cached Image on every later call.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Elvora.Robur.Resources
{
    /// <summary>The images of the application's controls, made once and kept.</summary>
    public static class BitmapManager
    {
        /// <summary>
        /// Entries are never removed, so a caller that disposes the returned image leaves a
        /// disposed image for later callers.
        /// </summary>
        private static readonly Dictionary<ResourceFolder, Image> compasses = new Dictionary<ResourceFolder, Image>();

        /// <summary>A compass rose of 120 pixels with its north needle at the top.</summary>
        public static Image GetCompassBitmap(ResourceFolder folder)
        {
            Image image;
            // The folder serves only as a cache key. The drawing doesn't depend on it, so every
            // folder gets an identical picture.
            if (!compasses.TryGetValue(folder, out image))
            {
                Bitmap bitmap = new Bitmap(120, 120);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // The circle spans x and y 4 to 115 in the 120-pixel square, and the cross
                    // lines run from 10 to 110 through 60.
                    g.DrawEllipse(Pens.Gray, 4, 4, 111, 111);
                    g.DrawLine(Pens.Gray, 60, 10, 60, 110);
                    g.DrawLine(Pens.Gray, 10, 60, 110, 60);
                    // The red tip at y 8 and the grey tip at y 112 share the base from (53,60) to
                    // (67,60), so the two triangles meet at the centre.
                    g.FillPolygon(Brushes.Firebrick, new[] { new Point(60, 8), new Point(53, 60), new Point(67, 60) });
                    g.FillPolygon(Brushes.DimGray, new[] { new Point(60, 112), new Point(53, 60), new Point(67, 60) });
                }
                compasses[folder] = image = bitmap;
            }

            return image;
        }
    }
}
