using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.Core;

namespace ProjectDialogs
{
    internal class ProjectListDlg : Elvora.Controls.Dialogs.StoredDlg
    {
        private ModelProject m_Project;
        private Dictionary<string, int> m_Indices;
        private IContainer components;
        private ListView lvProjects;
        private ImageList ilProjects;
        private Button primaryButton;
        private Button secondaryButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned here, so the null check guards this call.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps each IProjectModel to a long in orders. Lookups use the models' own equality.
        /// </summary>
        private sealed class ProjectModelComparer
        {
            public Dictionary<IProjectModel, long> orders;
        }
    }
}
