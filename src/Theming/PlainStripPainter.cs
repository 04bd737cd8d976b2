/*
 * Gives tool strips and status strips the stock system look. The constructor makes one
 * ToolStripSystemRenderer, and every strip this painter is applied to shares it. ApplyTheme does
 * nothing.
 */
using System.Windows.Forms;
using Shell;

namespace Theming
{
    internal class PlainStripPainter : StripPainterBase
    {
        private ToolStripRenderer renderer;

        public PlainStripPainter()
        {
            renderer = new ToolStripSystemRenderer();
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
