/*
 * Reads the horizontal dpi from a Graphics made for the desktop handle zero; at 144 dpi it returns
 * 1.5.
 */
using System.Drawing;

namespace Elvora.Controls.Common
{
    public static class GdiHelp
    {
        /// <summary>The screen's scale against 96 dpi.</summary>
        public static float GetGuiScaling()
        {
            using (Graphics g = Graphics.FromHwnd(System.IntPtr.Zero))
                return g.DpiX / 96f;
        }
    }
}
