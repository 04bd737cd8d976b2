using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elvora.Controls.Dialogs
{
    /// <summary>
    /// A dialog whose content goes into the bInfo panel, with bAction (OK) and bAlternate
    /// (Cancel) below it. With a persister it comes back where it was last closed.
    /// </summary>
    public class StoredDlg : SimpleDlg
    {
        private readonly QuickAndDirtyDialogPersister persister;
        protected Panel bInfo = new Panel();

        public StoredDlg()
            : this(null)
        {
        }

        public StoredDlg(QuickAndDirtyDialogPersister persister)
        {
            this.persister = persister;
            bInfo.Name = "bInfo";
            bInfo.Size = Size.Empty;
            Controls.Add(bInfo);
        }

        protected Button bAction
        {
            get { return OkAction; }
        }

        protected Button bAlternate
        {
            get { return CancelAction; }
        }

        public PixelFormatOptions CheckPixelFormat { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (persister != null)
            {
                persister.Restore(this);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (persister != null)
            {
                persister.Store(this);
            }

            base.OnFormClosed(e);
        }
    }
}
