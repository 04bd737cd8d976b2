using System;
using System.Windows.Forms;

namespace Elvora.ApplicationPlatform
{
    /// <summary>
    /// The running application as the platform's parts see it: the main window and delayed work on
    /// its thread.
    /// </summary>
    public class ApplicationHost
    {
        public ApplicationHost(Form mainForm)
        {
            MainForm = mainForm;
        }

        public static ApplicationHost Current { get; set; }

        public Form MainForm { get; private set; }

        /// <summary>
        /// Runs the action on the UI thread after the delay; repeated every delay unless once is
        /// set. With background set it runs on a pool thread instead.
        /// </summary>
        public void InvokeDelayed(int milliseconds, Action action, bool once, bool background)
        {
            Timer timer = new Timer();
            timer.Interval = Math.Max(1, milliseconds);
            timer.Tick += delegate
            {
                if (once)
                {
                    timer.Dispose();
                }

                if (background)
                {
                    System.Threading.ThreadPool.QueueUserWorkItem(state => action());
                }
                else
                {
                    action();
                }
            };
            timer.Start();
        }
    }
}
