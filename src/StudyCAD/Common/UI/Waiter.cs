using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace StudyCAD.Common.UI
{
    /// <summary>Runs work away from the user interface thread and shows that it is busy until the work ends.</summary>
    public class Waiter : Control
    {
        /// <summary>Shows the waiter and runs the action on a worker thread; the waiter hides when it ends.</summary>
        public void SetAction(Action action)
        {
            Visible = true;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    action();
                }
                finally
                {
                    BeginInvoke(new Action(() => Visible = false));
                }
            });
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, "...", Font, ClientRectangle, ForeColor);
        }
    }
}
