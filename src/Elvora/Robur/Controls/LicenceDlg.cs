using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Elvora.Controls.Dialogs;

using Elvora.Robur.Resources;
using Elvora.Robur.Session;
using Elvora.FoundationClasses;

namespace Elvora.Robur.Controls
{
    class LicenceDlg : SimpleDlg
    {
        private System.ComponentModel.IContainer components = null;
        private Label lProduct;
        private Label lVersion;
        private Label lCopyright;
        private Label lCompany;
        private TextBox tbDescription;
        private Label lKey;
        private Label lState;
        private LinkLabel lElvoraHomePage;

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

        protected override void DoInit()
        {
            lProduct.Text = AssemblyProduct;
            lVersion.Text = "Version " + AssemblyVersion;
            lCopyright.Text = AssemblyCopyright;
            lCompany.Text = AssemblyCompany;
            tbDescription.Text = AssemblyDescription;

            // The program's own feature, as the licence manager finds it from its sessions.
            Licensing.LicenseManager manager = new Licensing.LicenseManager(true, Licensing.LicenseManager.FeatureOne);
            manager.Refresh();
            LicenseModel.LicenseInfo info = manager.CreateLicenseInfo();
            // A null info means no key was found: both labels get resource texts, and no expiry
            // date is read.
            if (info == null)
            {
                lKey.Text = Properties.Resources.sHaspNotFound;
                lState.Text = Properties.Resources.sInactiveLicence;
                return;
            }

            // With number 123, host PC1 and feature 1, this gives the nKey text followed by "123
            // (PC1), feature 1".
            lKey.Text = string.Format("{0} {1} ({2}), feature {3}", Properties.Resources.nKey, info.GetNumber(), info.GetHost(), info.GetFeatureId());
            DateTime? expiry = manager.ReadValidDate();
            // With a null date the lifted comparison is false, so an unknown expiry shows the
            // active text; a past date is formatted into the expired text.
            lState.Text = expiry < DateTime.Now ? string.Format(Properties.Resources.sLicenceExpired, expiry) : Properties.Resources.sActiveLicence;
        }

        #endregion

        #region EventsHandlers

        private void lElvoraHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the address through the shell's default handler; any failure is ignored,
                // and the click then does nothing.
                System.Diagnostics.Process.Start("http://www.vendor.example");
            }
            catch
            {
                
            }
        }
        #endregion

        #region Assembly Attribute Accessors

        /// <summary>
        /// Each accessor below reads the process's entry assembly, not the assembly holding this
        /// dialog.
        /// </summary>
        private Assembly EntryAssembly
        {
            get
            {
                return Assembly.GetEntryAssembly();
            }
        }

        public string AssemblyTitle
        {
            get
            {
                // Falls back to the entry file name without extension when the attribute is
                // missing or its title is empty, so a CodeBase ending in app.exe gives app.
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
        /// <summary>
        /// The four product labels are placed by one loop, 22 pixels apart at y 12, 34, 56 and 78,
        /// with tab indices 0 to 3. The remaining controls follow at fixed positions, and only the
        /// form itself takes resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenceDlg));
            this.lProduct = new Label();
            this.lVersion = new Label();
            this.lCopyright = new Label();
            this.lCompany = new Label();
            this.tbDescription = new TextBox();
            this.lKey = new Label();
            this.lState = new Label();
            this.lElvoraHomePage = new LinkLabel();
            this.SuspendLayout();
            // 
            // the product lines
            // 
            Label[] lines = { this.lProduct, this.lVersion, this.lCopyright, this.lCompany };
            string[] names = { "lProduct", "lVersion", "lCopyright", "lCompany" };
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i].Location = new System.Drawing.Point(12, 12 + 22 * i);
                lines[i].Name = names[i];
                lines[i].Size = new System.Drawing.Size(360, 18);
                lines[i].TabIndex = i;
            }
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(12, 100);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.ReadOnly = true;
            this.tbDescription.Size = new System.Drawing.Size(360, 60);
            this.tbDescription.TabIndex = 4;
            // 
            // lKey
            // 
            this.lKey.Location = new System.Drawing.Point(12, 170);
            this.lKey.Name = "lKey";
            this.lKey.Size = new System.Drawing.Size(360, 18);
            this.lKey.TabIndex = 5;
            // 
            // lState
            // 
            this.lState.Location = new System.Drawing.Point(12, 192);
            this.lState.Name = "lState";
            this.lState.Size = new System.Drawing.Size(360, 18);
            this.lState.TabIndex = 6;
            // 
            // lElvoraHomePage
            // 
            this.lElvoraHomePage.Location = new System.Drawing.Point(12, 216);
            this.lElvoraHomePage.Name = "lElvoraHomePage";
            this.lElvoraHomePage.Size = new System.Drawing.Size(360, 18);
            this.lElvoraHomePage.TabIndex = 7;
            this.lElvoraHomePage.TabStop = true;
            this.lElvoraHomePage.Text = "www.vendor.example";
            this.lElvoraHomePage.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lElvoraHomePage_LinkClicked);
            // 
            // LicenceDlg
            // 
            resources.ApplyResources(this, "$this");
            this.ClientSize = new System.Drawing.Size(384, 244);
            this.Controls.AddRange(new Control[] { this.lProduct, this.lVersion, this.lCopyright, this.lCompany, this.tbDescription, this.lKey, this.lState, this.lElvoraHomePage });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenceDlg";
            this.Text = "Licence";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
