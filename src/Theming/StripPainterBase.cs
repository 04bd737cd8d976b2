/*
 * Abstract base for painters that set the renderer of tool strips and status strips. Its static
 * constructor runs Bootstrap.Startup2.EnsureInitialized before it creates the static image, and it
 * does this once, before the first painter is built.
 */
using System.Drawing;
using System.Windows.Forms;
using Shell;

namespace Theming
{
    internal abstract class StripPainterBase
    {
        private static Image image;

        static StripPainterBase()
        {
            Bootstrap.Startup2.EnsureInitialized();
            image = Imaging.ResourceLoader.CreateImage(16, Startup2.RuntimeBootstrap.hkr(89316));
        }

        protected StripPainterBase()
        {
        }

        public abstract void ApplyTheme(MainFormHost host);

        public abstract void ApplyToToolStrip(ToolStrip toolStrip);

        public abstract void ApplyToStatusStrip(StatusStrip statusStrip);
    }
}
