/*
 * Runs a view tree as a modal, borderless window. DialogView creates a DialogForm on each Show,
 * blocks in ShowDialog and disposes the form once it closes. The form is also the owner control
 * that hosted views are placed on, with zero offset. It paints the views through a ViewPainter and
 * draws the title and a frame itself. It passes mouse input both to the dialog controller and to
 * the painter, and treats its top strip as a caption for dragging. The dialog result is kept on
 * the controller when that is a UTIDialogController.
 */
using Elvora.UTI;
using System;
using System.Windows.Forms;
using System.Drawing;
using Control = System.Windows.Forms.Control;

class DialogView : ViewLayout, IDisposable
{
    private static readonly UTIDimension borderWidth;
    private static IUTIIcon closeIcon;
    private static IUTIIcon maximizeIcon;
    private static IUTIIcon minimizeIcon;
    private static IUTIIcon restoreIcon;
    private DialogForm form;
    private string title;

    static DialogView()
    {
        borderWidth = new UTIDimension(2f, UTIDimensionUnit.Millimeter);
    }

    /// <summary>
    /// The controller's EventData, when it is a text, is the dialog's title.
    /// </summary>
    public DialogView(UTIViewController controller, IUTITheme theme)
        : base(controller, theme)
    {
        title = controller.EventData as string;
    }

    /// <summary>
    /// False before Show and again after the form is released, since it needs a live, shown form.
    /// </summary>
    public override bool Visible
    {
        get
        {
            return form != null && form.Visible;
        }
    }

    public bool CanShow()
    {
        return form == null || !form.Visible;
    }

    public override Control Control
    {
        get
        {
            return form;
        }
    }

    public bool CanClose()
    {
        return form != null;
    }

    /// <summary>
    /// The form is the root of the owner chain, so hosted controls are positioned in its client
    /// area with no offset.
    /// </summary>
    public override Control FindOwnerControl(out float offsetX, out float offsetY)
    {
        offsetX = 0;
        offsetY = 0;

        return form;
    }

    public override void NotifyChanged(String name, EventArgs e)
    {
        if (form != null)
        {
            form.Invalidate();
        }
    }

    private void CreateForm()
    {
        if (form == null)
        {
            form = new DialogForm(this);
        }
    }

    private void ReleaseForm()
    {
        if (form != null)
        {
            form.Dispose();
            form = null;
        }
    }

    /// <summary>
    /// Falls back to the enum's default when the controller is not a UTIDialogController; in that
    /// case SetResult does nothing.
    /// </summary>
    public Elvora.UTI.DialogResult GetResult()
    {
        UTIDialogController controller = Controller as UTIDialogController;

        if (controller != null)
        {
            return controller.DialogResult;
        }

        return default(Elvora.UTI.DialogResult);
    }

    public void SetResult(Elvora.UTI.DialogResult value)
    {
        UTIDialogController controller = Controller as UTIDialogController;

        if (controller != null)
        {
            controller.DialogResult = value;
        }
    }

    /// <summary>
    /// ShowDialog blocks until the form closes, so ReleaseForm runs only then. Each call builds a
    /// fresh form, and CanShow ignores a call made while the dialog is up.
    /// </summary>
    public void Show()
    {
        if (CanShow())
        {
            CreateForm();
            form.ShowDialog();
            ReleaseForm();
        }
    }

    public void CloseDialog()
    {
        if (CanClose())
        {
            // Closing the modal form lets the pending ShowDialog in Show return, and Show then
            // releases the form.
            form.Close();
        }
    }

    public void Dispose()
    {
        ReleaseForm();
    }

    private class DialogForm : Form
    {
        private const int HTCLIENT = 1;
        private const int HTCAPTION = 2;
        private const int HTSYSMENU = 3;
        DialogView dialog;
        ViewPainter painter;
        Point? lastLocation;
        int captionHeight;

        public DialogForm(DialogView dialog)
        {
            this.dialog = dialog;
            this.painter = new ViewPainter(this, dialog);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Text = dialog.title;
            // Theme must be set before the form is built, because these lines read it without a
            // null check.
            this.BackColor = dialog.Theme.BackgroundColor;
            this.ForeColor = dialog.Theme.ForegroundColor;
            this.Font = dialog.Theme.Font.ToFont();
            this.UpdateCaptionHeight();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Only a repaint is requested here; view bounds are set by Applay in OnShown and are
            // not recomputed on resize.
            painter.OnHostResized(e);
            Invalidate();
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            StoreLocation();
        }

        private void StoreLocation()
        {
            lastLocation = Location;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Lays out the whole tree over the client area once the form is up; ControlView
            // children add their controls to this form at this point.
            dialog.Applay(0, 0, ClientSize.Width, ClientSize.Height, false, false);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            painter.PaintView(e);
            // The title stands in the caption strip, since the window has no native caption.
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(0, 0, Width, captionHeight), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            // Using Width - 1 and Height - 1 keeps the frame's right and bottom edges on the last
            // visible column and row.
            using (Pen frame = new Pen(ForeColor, 2))
                e.Graphics.DrawRectangle(frame, 0, 0, Width - 1, Height - 1);
        }

        /// <summary>
        /// Enter ends the dialog with OK and Escape with Cancel; other keys, such as Tab, work as
        /// in any window.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter || keyData == Keys.Escape)
            {
                // The result is set before closing, so it is on the controller when Show returns;
                // returning true stops any further handling of the key.
                dialog.SetResult(keyData == Keys.Enter ? Elvora.UTI.DialogResult.OK : Elvora.UTI.DialogResult.Cancel);
                dialog.CloseDialog();
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        UTIDialogController DialogController
        {
            get
            {
                return dialog.Controller as UTIDialogController;
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Every button is reported to the controller as Primary here, while the painter maps
            // the real button through ToPointerType.
            if (DialogController != null)
            {
                DialogController.FireMouseClick(new UTIPointerEvent(UTIPointerType.Primary));
            }

            painter.HandleMouseClick(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (DialogController != null)
            {
                if (DialogController.FireMouseLeave())
                {
                    Invalidate();
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (DialogController != null)
            {
                if (DialogController.FireMouseMove(new UTIPointerEvent(UTIPointerType.Primary)))
                {
                    Invalidate();
                }
            }

            painter.HandleMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (DialogController != null)
            {
                if (DialogController.FireMouseDown(new UTIPointerEvent(UTIPointerType.Primary)))
                {
                    Invalidate();
                }
            }

            painter.HandleMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (DialogController != null)
            {
                if (DialogController.FireMouseUp(new UTIPointerEvent(UTIPointerType.Primary)))
                {
                    Invalidate();
                }
            }

            painter.HandleMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (DialogController != null)
            {
                DialogController.FireMouseDoubleClick(new UTIPointerEvent(UTIPointerType.Primary));
            }
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);

            // Theme can be replaced on the view, so the caption height is read again on each
            // invalidation.
            UpdateCaptionHeight();
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_NCHITTEST = 0x84;

            // base computes the normal hit result first, and only points that would be client area
            // are changed.
            base.WndProc(ref m);

            if (m.Msg == WM_NCHITTEST && (int)m.Result == HTCLIENT)
            {
                Point point = this.PointToClient(Cursor.Position);

                // With a 30-pixel caption, a cursor at client y 12 reports HTCAPTION, so Windows
                // drags the borderless window from there and presses there no longer raise the
                // form's client mouse events; y 40 stays client area.
                if (point.Y < captionHeight)
                {
                    m.Result = (IntPtr)HTCAPTION;
                }
            }
        }

        private void UpdateCaptionHeight()
        {
            // ThemeBase reports a GridSize of 30. That matches ViewLayout's one-grid top margin,
            // so the first row starts just below the caption; with no theme the strip vanishes.
            captionHeight = dialog.Theme != null ? (int)dialog.Theme.GridSize : 0;
        }
    }
}
