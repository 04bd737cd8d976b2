/*
 * Runs a wizard whose derived class supplies the frames, the state and the Back and Next steps,
 * usually by calling ShowFrame. Execute builds a window around the shared page panel, wires Back
 * and Next to GoPrevious and GoNext, shows the first frame and waits for the window to close. The
 * back and next buttons and frameIndex are shared by ShowFrame and Execute.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Elvora.Controls.Dialogs
{
    /// <summary>
    /// Shows a wizard's pages one at a time in a window with Back, Next, Finish and Cancel. Finish
    /// closes it only when every page's controls validate, then runs each page's OnFinallize.
    /// </summary>
    public abstract class SimpleWizardController
    {
        private readonly List<WizardFrame> frames = new List<WizardFrame>();
        private readonly Panel page = new Panel();
        private readonly Button back = new Button();
        private readonly Button next = new Button();
        /// <summary>
        /// -1 means no frame has been shown yet, so the first ShowFrame hides nothing.
        /// </summary>
        private int frameIndex = -1;

        public abstract WizardState State { get; }

        public abstract void GoNext();

        public abstract void GoPrevious();

        protected IList<WizardFrame> Frames
        {
            get { return frames; }
        }

        protected int FrameIndex
        {
            get { return frameIndex; }
        }

        /// <summary>Shows the page at the index in place of the current one.</summary>
        protected void ShowFrame(int index)
        {
            if (frameIndex >= 0)
            {
                frames[frameIndex].Hide();
            }

            frameIndex = index;
            WizardFrame frame = frames[index];
            if (frame.Parent != page)
            {
                // A frame is itself a form and must stop being top level before it can be added to
                // the page. This is done once, the first time the frame is shown.
                frame.TopLevel = false;
                frame.FormBorderStyle = FormBorderStyle.None;
                frame.Dock = DockStyle.Fill;
                page.Controls.Add(frame);
            }

            frame.Show();
            // With three frames, index 0 disables Back and index 2 disables Next.
            back.Enabled = index > 0;
            next.Enabled = index < frames.Count - 1;
        }

        /// <summary>Shows the wizard on its first page; true when it was finished.</summary>
        public bool Execute(string title, object arg)
        {
            using (Form window = new Form())
            {
                Button finish = new Button();
                Button cancel = new Button();
                back.Text = "< Back";
                next.Text = "Next >";
                finish.Text = "Finish";
                cancel.Text = "Cancel";
                finish.DialogResult = DialogResult.OK;
                cancel.DialogResult = DialogResult.Cancel;
                back.Click += delegate { GoPrevious(); };
                next.Click += delegate { GoNext(); };
                FlowLayoutPanel row = new FlowLayoutPanel();
                row.FlowDirection = FlowDirection.RightToLeft;
                row.Dock = DockStyle.Bottom;
                row.Height = finish.Height + 12;
                // Right-to-left flow puts the first control at the right, so the buttons read
                // Back, Next, Finish, Cancel.
                row.Controls.AddRange(new Control[] { cancel, finish, next, back });
                foreach (Control button in row.Controls)
                {
                    // The buttons do not trigger validation of the focused control; validation
                    // happens only when Finish closes the window.
                    button.CausesValidation = false;
                }

                page.Dock = DockStyle.Fill;
                window.Text = title;
                window.ClientSize = new Size(400, 300);
                window.StartPosition = FormStartPosition.CenterScreen;
                window.ShowInTaskbar = false;
                window.Controls.Add(page);
                window.Controls.Add(row);
                window.CancelButton = cancel;
                window.FormClosing += delegate(object sender, FormClosingEventArgs e)
                {
                    // Validates every frame, hidden ones too, and TrueForAll stops at the first
                    // failure. On a failure the close is cancelled and DialogResult reset, so the
                    // wizard stays open.
                    if (window.DialogResult == DialogResult.OK && !frames.TrueForAll(f => f.ValidateChildren(ValidationConstraints.Enabled)))
                    {
                        e.Cancel = true;
                        window.DialogResult = DialogResult.None;
                    }
                };
                // Needs at least one frame; an empty list throws here.
                ShowFrame(0);
                if (window.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                foreach (WizardFrame frame in frames)
                {
                    frame.OnFinallize(arg);
                }

                return true;
            }
        }
    }
}
