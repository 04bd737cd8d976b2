/*
 * A settings page for choosing the program driver that draws CAD views and for turning
 * multisampling on or off. OnInit fills the list from the base panel and shows the current driver
 * and the saved smoothing flag. Each pick in the list briefly switches the driver to read whether
 * multisampling is available. OnCommit writes the chosen driver name and the flag back through
 * CadView, whose static state all three share.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Cad.View;
using Elvora.Dwg;

namespace Elvora.Robur.UserSettings
{
    internal class CadViewDriverFrame : UserSettingsPanel
    {
        public CadViewDriverFrame()
        {
            this.InitializeComponent();
        }

        protected internal override void OnInit(EventArgs e)
        {
            var viewSettings = CadView.GetViewSettings();
            ArrayList drivers = base.GetDrivers();
            object[] items = drivers.ToArray();
            this.cbDriver.Items.Clear();
            this.cbDriver.Items.AddRange(items);
            ProgramDriver driver = base.GetDriver();
            // IndexOf compares with Equals; if the current driver is not among the listed ones it
            // returns -1, which leaves the list with no selection.
            int index = drivers.IndexOf(driver);
            this.cbDriver.SelectedIndex = index;
            // This must come after the selection. Setting SelectedIndex raises the selection
            // handler, which sets the box to the driver's availability, and this line then puts
            // back the saved value.
            this.cbMultisampling.Checked = viewSettings.Multisampling;
            if (base.ActiveDriverLocked)
            {
                this.cbDriver.Enabled = false;
                this.cbMultisampling.Enabled = false;
            }
        }

        protected internal override bool OnCommit(CommitEventArgs e)
        {
            try
            {
                // Cancel still returns true, so the dialog may close; the selection handler has
                // already switched the driver back, so nothing is kept.
                if (e.UserCanceled)
                {
                    return true;
                }
                ProgramDriver programDriver = this.cbDriver.SelectedItem as ProgramDriver;
                // With no selection nothing is written, so the driver name stays as it was.
                if (programDriver != null)
                {
                    CadView.DriverName = programDriver.Name;
                }
                var viewSettings = CadView.GetViewSettings();
                viewSettings.Multisampling = this.cbMultisampling.Checked;
                CadView.SetViewSettings(viewSettings);
            }
            catch (DwgException ex)
            {
                // A failure is shown but the page still returns true. If setting the driver name
                // throws, the smoothing flag is not saved either.
                Helper.ShowError(ex, null);
            }
            return true;
        }

        private void cbDriver_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switches the driver for a moment, before commit, so the smoothing availability read
            // next reflects the newly picked driver; only OnCommit keeps the pick.
            string driverName = CadView.DriverName;
            CadView.DriverName = this.cbDriver.SelectedItem.ToString();
            this.cbMultisampling.Checked = CadView.IsMultisamplingAvailable;
            this.cbMultisampling.Enabled = CadView.IsMultisamplingAvailable;
            CadView.DriverName = driverName;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CadViewDriverFrame));
            this.lDriver = new Label();
            this.cbDriver = new ComboBox();
            this.cbMultisampling = new CheckBox();
            base.SuspendLayout();
            resources.ApplyResources(this.lDriver, "lDriver");
            this.lDriver.Name = "lDriver";
            resources.ApplyResources(this.cbDriver, "cbDriver");
            this.cbDriver.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDriver.FormattingEnabled = true;
            this.cbDriver.Name = "cbDriver";
            this.cbDriver.SelectedIndexChanged += this.cbDriver_SelectedIndexChanged;
            resources.ApplyResources(this.cbMultisampling, "cbMultisampling");
            this.cbMultisampling.Name = "cbMultisampling";
            this.cbMultisampling.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.None;
            base.Controls.Add(this.cbMultisampling);
            base.Controls.Add(this.cbDriver);
            base.Controls.Add(this.lDriver);
            base.Name = "CadViewDriverFrame";
            resources.ApplyResources(this, "$this");
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private IContainer components;

        private Label lDriver;

        private ComboBox cbDriver;

        private CheckBox cbMultisampling;
    }
}
