using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Elvora.ApplicationPlatform
{
    /// <summary>
    /// The running application as the platform's parts see it: the main window, delayed work on
    /// its thread and the commands it runs by name.
    /// </summary>
    public class ApplicationHost
    {
        private readonly Dictionary<string, Action<string>> commands = new Dictionary<string, Action<string>>();

        public ApplicationHost(Form mainForm)
        {
            MainForm = mainForm;
        }

        public static ApplicationHost Current { get; set; }

        /// <summary>The main window; set once it is made, as its parts use the host while it is built.</summary>
        public Form MainForm { get; set; }

        /// <summary>The named icon at the size, loaded by the image loader.</summary>
        public System.Drawing.Image LoadIcon(string name, int size)
        {
            return Imaging.ResourceLoader.CreateImage(size, name);
        }

        /// <summary>The commands Invoke runs, by name; each is given the argument text.</summary>
        public IDictionary<string, Action<string>> Commands
        {
            get { return commands; }
        }

        /// <summary>Runs the named command with the argument text; a name no part registered does nothing.</summary>
        public void Invoke(string command, string args)
        {
            Action<string> action;
            if (commands.TryGetValue(command, out action))
            {
                action(args);
            }
        }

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
