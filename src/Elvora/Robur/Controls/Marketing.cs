/*
 * A UserControl filled by a WebBrowser whose page drives the host through script. Scripting is set
 * as the browser's ObjectForScripting. The page's calls to signup and skeep therefore reach
 * OnSignup and OnSkeep, which raise the matching events, and a call to cloud sends a command to
 * the application host. The page address is read once, while the control is being built.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.UserSettings;

namespace Elvora.Robur.Controls
{
    /// <summary>
    /// Hosts a web page whose script calls back through Scripting to raise Signup and Skeep. The
    /// page's address is the user settings string CloudPage; without it no page is loaded.
    /// </summary>
    public class Marketing : UserControl
    {
        /// <summary>The user settings strings of the page's address and of the choice to skip the panel.</summary>
        public const string PageSetting = "CloudPage";
        public const string SkippedSetting = "CloudSkipped";

        IContainer components = null;
        private WebBrowser webBrowser;

        public Marketing() : base()
        {
            InitializeMarketing();
        }

        public event EventHandler Signup;

        public event EventHandler Skeep;

        /// <summary>
        /// Raises Signup with this control as sender; with no handler attached nothing happens.
        /// </summary>
        public void OnSignup()
        {
            if (Signup != null)
                Signup(this, EventArgs.Empty);
        }

        public void OnSkeep()
        {
            if (Skeep != null)
                Skeep(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeMarketing()
        {
            this.SuspendLayout();
            this.components = new Container();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            // WebBrowser accepts only a COM-visible object here, which is why Scripting carries
            // ComVisible(true).
            this.webBrowser.ObjectForScripting = new Elvora.Robur.Controls.Scripting(this);
            this.webBrowser.Size = new System.Drawing.Size(375, 320);
            this.Controls.Add(this.webBrowser);
            this.ResumeLayout(false);

            // Populates a url
            string address;
            // A stored address that is not an absolute URI makes new Uri throw out of the
            // constructor.
            if (RootDataSave.Current.TryGetString(PageSetting, out address))
                this.webBrowser.Url = new Uri(address);

            this.ResumeLayout();
        } 
    }

    [ComVisible(true)]
    public class Scripting
    {
        /// <summary>
        /// The control whose events each script call raises.
        /// </summary>
        Marketing marketing;
        public Scripting(Marketing marketing)
        {
            this.marketing = marketing;
        }

        public void signup()
        {
            marketing.OnSignup();
        }

        public void skeep()
        {
            marketing.OnSkeep();
        }

        public void cloud()
        {
            // Passes a fixed command and argument string to the application host; nothing is
            // returned to the page.
            ApplicationPlatform.Core.Environment.CurrentEnvironment.ApplicationHost.Invoke("HotCommand", "'Cloud'<>");
        }
    }
}
