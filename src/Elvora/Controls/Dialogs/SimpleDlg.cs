/*
 * Derived dialogs supply the content, override DoInit, DoCommit and DoRollback, and call OnChanged
 * to raise Changed. The base owns the two buttons and adds them to Controls in its constructor. In
 * OnFormClosing it uses the DialogResult a button set to pick which hook runs. Navigate wraps
 * ShowDialog and can dispose the dialog afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elvora.ApplicationPlatform;

namespace Elvora.Controls.Dialogs
{
    /// <summary>
    /// Base of the modal dialogs. DoInit runs before the dialog shows; OK runs DoCommit and the
    /// dialog closes only when it returns true; Cancel runs DoRollback. OK and Cancel buttons that
    /// the derived dialog leaves unplaced go into a row added below its content.
    /// </summary>
    public class SimpleDlg : Form
    {
        private readonly Button okAction = new Button();
        private readonly Button cancelAction = new Button();
        private GenericDialogResult genericDialogResult;

        public SimpleDlg()
        {
            okAction.Name = "OkAction";
            okAction.Text = "OK";
            // A button with a DialogResult closes the modal dialog with that result; AcceptButton
            // and CancelButton below also bind the two buttons to Enter and Esc.
            okAction.DialogResult = DialogResult.OK;
            cancelAction.Name = "CancelAction";
            cancelAction.Text = "Cancel";
            cancelAction.DialogResult = DialogResult.Cancel;
            Controls.Add(okAction);
            Controls.Add(cancelAction);
            AcceptButton = okAction;
            CancelButton = cancelAction;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }

        public event EventHandler Changed;

        public Button OkAction
        {
            get { return okAction; }
        }

        protected Button CancelAction
        {
            get { return cancelAction; }
        }

        /// <summary>Sets the OK button's text after the kind of result it gives.</summary>
        public GenericDialogResult GenericDialogResult
        {
            get { return genericDialogResult; }
            set
            {
                genericDialogResult = value;
                // SaveAs shows as "Save As"; any other value shows its enum name.
                okAction.Text = value == GenericDialogResult.SaveAs ? "Save As" : value.ToString();
            }
        }

        public bool CommitDocTrafo { get; set; }

        public string LocalHelpId { get; set; }

        public bool ShowHelpStatus { get; set; }

        public string CurrentDir { get; set; }

        /// <summary>Shows the dialog modally; true when it was committed with OK.</summary>
        public bool Navigate()
        {
            return Navigate(false);
        }

        public bool Navigate(bool dispose)
        {
            try
            {
                return ShowDialog() == DialogResult.OK;
            }
            finally
            {
                // This sits in finally, so the dialog is disposed even when ShowDialog throws; a
                // disposed dialog cannot be shown again.
                if (dispose)
                {
                    Dispose();
                }
            }
        }

        protected virtual void DoInit()
        {
        }

        protected virtual bool DoCommit()
        {
            return true;
        }

        protected virtual void DoRollback()
        {
        }

        protected void OnChanged(EventArgs e)
        {
            if (Changed != null)
            {
                Changed(this, e);
            }
        }

        protected int MeasureCaptionExtent(string text, Font font)
        {
            return TextRenderer.MeasureText(text, font).Width;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Both buttons still at (0, 0) means no derived dialog placed them, so the row is
            // added. Moving either button before Load keeps both where they are.
            if (okAction.Location.IsEmpty && cancelAction.Location.IsEmpty)
            {
                AddButtonRow();
            }

            // DoInit runs after the row is in place and before base.OnLoad raises Load.
            DoInit();
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (!DoCommit())
                {
                    e.Cancel = true;
                    // A failed commit keeps the dialog open and resets DialogResult, so a later OK
                    // press runs DoCommit again.
                    DialogResult = DialogResult.None;
                }
            }
            else if (DialogResult == DialogResult.Cancel || DialogResult == DialogResult.None)
            {
                DoRollback();
            }

            base.OnFormClosing(e);
        }

        private void AddButtonRow()
        {
            Panel row = new Panel();
            row.Height = okAction.Height + 16;
            row.Dock = DockStyle.Bottom;
            // Widens the dialog to fit both buttons plus 30 pixels, at least 180 for 75-pixel
            // buttons, and grows the height by the row so the content keeps its space.
            ClientSize = new Size(Math.Max(ClientSize.Width, 2 * okAction.Width + 30), ClientSize.Height + row.Height);
            Controls.Add(row);
            row.Controls.Add(okAction);
            row.Controls.Add(cancelAction);
            // The buttons are placed from the right: Cancel 10 pixels from the edge and OK 8
            // pixels left of it. Both are anchored right so they follow resizing.
            cancelAction.Location = new Point(row.Width - cancelAction.Width - 10, 8);
            okAction.Location = new Point(cancelAction.Left - okAction.Width - 8, 8);
            okAction.Anchor = cancelAction.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        }
    }
}
