using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Elvora.Controls.Dialogs;

using tp = Elvora.Controls;
using ik = Elvora.Robur.Dror;
using Elvora.Robur.Security;
using Elvora.Robur.Providers;
using Elvora.Robur.Resources;
using Elvora.Robur.Security.Config;
using Elvora.Robur.Session;
using Elvora.FoundationClasses;
using Elvora.Robur.Session.State;
using p = Elvora.Robur.Utils.Preferences;

namespace Elvora.Robur.Controls
{
    /// <summary>
    /// Dialog showing licence details and entry-assembly attributes.
    /// </summary>
    class LicenceDlg : SimpleDlg
    {
        private System.ComponentModel.IContainer components = null;

        #region initilization

        public LicenceDlg()
        {
            InitializeComponent();
            CommitDocTrafo = false;
            LocalHelpId = HelpMap.LicenceDlg;
        }

        public static bool Execute()
        {
            LicenceDlg dlg = new LicenceDlg();

            return dlg.Navigate();
        }

        #endregion

        #region EventsHandlers

        private void lElvoraHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Launch failures are ignored, so a missing browser does not close the dialog.
                System.Diagnostics.Process.Start("http://www.vendor.example");
            }
            catch
            {
                
            }
        }
        #endregion

        #region Assembly Attribute Accessors

        /// <summary>
        /// GetEntryAssembly can return null when the process did not start from a managed
        /// executable, and every accessor below would then throw.
        /// </summary>
        private Assembly EntryAssembly
        {
            get
            {
                return Assembly.GetEntryAssembly();
            }
        }

        /// <summary>
        /// An empty or missing title falls back to the executable's file name.
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                object[] attributes = EntryAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return System.IO.Path.GetFileNameWithoutExtension(EntryAssembly.CodeBase);
            }
        }

        public string AssemblyVersion
        {
            get
            {
                return EntryAssembly.GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Each attribute accessor returns "" when the attribute is absent.
        /// </summary>
        public string AssemblyDescription
        {
            get
            {
                object[] attributes = EntryAssembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                object[] attributes = EntryAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                object[] attributes = EntryAssembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                object[] attributes = EntryAssembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenceDlg));
            this.SuspendLayout();
            // 
            // LicenceDlg
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "LicenceDlg";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
