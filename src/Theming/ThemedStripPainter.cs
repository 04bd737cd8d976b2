/*
 * Paints tool strips and status strips with a ColorScheme. The constructor wraps the scheme in one
 * ThemedToolStripSystemRenderer, and every strip passed in is given that same renderer.
 */
using System.Windows.Forms;
using Shell;

namespace Theming
{
    internal class ThemedStripPainter : StripPainterBase
    {
        private ColorScheme colorScheme;
        private ToolStripRenderer renderer;

        public ThemedStripPainter(ColorScheme colorScheme)
        {
            this.colorScheme = colorScheme;
            this.renderer = new ThemedToolStripSystemRenderer(colorScheme);
        }

        /// <summary>
        /// Returns the scheme given to the constructor; the renderer holds the same reference.
        /// </summary>
        public ColorScheme GetColorScheme()
        {
            return colorScheme;
        }

        public override void ApplyTheme(MainFormHost host)
        {
        }

        public override void ApplyToToolStrip(ToolStrip toolStrip)
        {
            toolStrip.Renderer = renderer;
        }

        public override void ApplyToStatusStrip(StatusStrip statusStrip)
        {
            statusStrip.Renderer = renderer;
        }
    }
}
