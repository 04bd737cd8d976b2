using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Elvora.Controls.Dialogs
{
    /// <summary>
    /// Keeps a dialog's place and size under a name while the program runs, so the dialog opens
    /// again where it was closed.
    /// </summary>
    public class QuickAndDirtyDialogPersister
    {
        private static readonly Dictionary<string, Rectangle> bounds = new Dictionary<string, Rectangle>();
        private readonly string name;

        public QuickAndDirtyDialogPersister(string name)
        {
            this.name = name;
        }

        public void Restore(Form form)
        {
            Rectangle rectangle;
            if (bounds.TryGetValue(name, out rectangle))
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = rectangle;
            }
        }

        public void Store(Form form)
        {
            bounds[name] = form.Bounds;
        }
    }
}
