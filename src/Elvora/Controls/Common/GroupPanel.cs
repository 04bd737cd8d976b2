/*
 * A top padding of the caption height plus 4 pixels keeps child controls below the caption band.
 * OnPaint fills that band with the bold text and closes it with a line across the panel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Elvora.Controls.Common
{
    /// <summary>A panel with its text as a caption line, in the caption colour, above its content.</summary>
    internal class GroupPanel : Panel
    {
        private const int CaptionHeight = 24;

        public GroupPanel()
        {
            Padding = new Padding(6, CaptionHeight + 4, 6, 6);
            BackColor = Color.FromArgb(200, Color.White);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        public Color CaptionColor { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The bold font is derived from the panel's font and disposed after drawing. Text too
            // long for the band, which is 12 pixels narrower than the panel, ends in an ellipsis.
            using (Font font = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, Text, font, new Rectangle(6, 0, Width - 12, CaptionHeight), CaptionColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.Graphics.DrawLine(SystemPens.ControlDark, 6, CaptionHeight, Width - 6, CaptionHeight);
        }
    }
}
