/*
 * Shows and edits a project file's properties in a modal dialog. Execute loads the project model
 * and its master signatures, and the dialog is filled from them. On OK the file is loaded again
 * and only the name and comments are written back. Detach acts at once, before OK or Cancel: it
 * deletes the signatures file beside the project file, saves the project model with no master
 * path, and then the dialog shows the project as a master project. The small context classes carry
 * the URIs and loaded objects between these steps.
 */
namespace Elvora.Robur.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using Elvora.ApplicationPlatform.Core;
    using Elvora.Controls.Dialogs;
    using Elvora.FoundationClasses;
    using Elvora.Robur.UltimateTools;

    /// <summary>
    /// Project properties dialog built on StoredDlg: the project's name and comments, kept on OK;
    /// its address, and whether it is a master project or a working one linked to the master it
    /// names. Detach cuts a working project from its master.
    /// </summary>
    internal class ProjectProperties : Elvora.Controls.Dialogs.StoredDlg
    {
        /// <summary>
        /// Carries the two files a detach touches: the signatures file in the project's folder and
        /// the project file itself.
        /// </summary>
        private sealed class DetachContext
        {
            public URI signaturesUri;
            public URI rbprojx;

            public void ExecuteWithAccess(FileManager.AccessIntent intent)
            {
                new FileAccessContext { context = this }.OnAccess(intent);
            }

            internal sealed class FileAccessContext
            {
                public ProjectProperties.DetachContext context;

                /// <summary>With write access the project's signatures are read, to be dropped.</summary>
                public void OnAccess(FileManager.AccessIntent intent)
                {
                    // Only a read-write intent goes on; btnDetach_Click always passes ReadWrite,
                    // so any other intent is refused with the project file's path.
                    if (intent != FileManager.AccessIntent.ReadWrite)
                        throw new UnauthorizedAccessException(context.rbprojx.LocalPath);
                    // MasterSignatures.Load takes a folder, so the directory of the signatures
                    // file is passed rather than the file's own path.
                    new DetachWorkItem { accessContext = this, detachContext = context, signatures = MasterSignatures.Load(URI.Parse(Path.GetDirectoryName(context.signaturesUri.LocalPath))) }.Run();
                }

                internal sealed class DetachWorkItem
                {
                    public ProjectProperties.DetachContext.FileAccessContext accessContext;
                    public ProjectProperties.DetachContext detachContext;
                    public MasterSignatures signatures;

                    /// <summary>The signatures go, and the project file names no master.</summary>
                    public void Run()
                    {
                        signatures.Files.Clear();
                        File.Delete(detachContext.signaturesUri.LocalPath);
                        // The project file is loaded fresh, so only its master path changes and
                        // its other values stay as saved.
                        RoburProjectModel model = RoburProjectModel.Load(detachContext.rbprojx);
                        model.MasterPath = null;
                        model.Save(detachContext.rbprojx);
                    }
                }
            }
        }

        /// <summary>
        /// OnReadAccess is the only place model is set, so it must run before OnWriteAccess, which
        /// saves that model.
        /// </summary>
        private sealed class SignatureAccessContext
        {
            public MasterSignatures signatures;
            public URI rbprojx;
            public RoburProjectModel model;

            /// <summary>
            /// The intent is not looked at: Execute passes FileManager.ReadOnly and DisplayDialog
            /// passes ReadWrite, and both get the same load.
            /// </summary>
            public void OnReadAccess(FileManager.AccessIntent intent)
            {
                model = RoburProjectModel.Load(rbprojx);
                signatures = MasterSignatures.Load(URI.Parse(Path.GetDirectoryName(rbprojx.LocalPath)));
            }

            public void OnWriteAccess(FileManager.AccessIntent intent)
            {
                model.Save(rbprojx);
            }
        }

        private System.ComponentModel.IContainer components;
        private Label lbComments;
        private TextBox tbComments;
        private Label lbName;
        private TextBox tbName;
        private CheckBox cbIsMasterProject;
        private Label lbAddress;
        private TextBox tbUri;
        private Button btnDetach;
        /// <summary>
        /// The project file the dialog was opened for; Detach works in its folder.
        /// </summary>
        private URI m_Uri;

        private ProjectProperties()
        {
            InitializeComponent();
        }

        public static void Execute(URI rbprojx)
        {
            SignatureAccessContext access = new SignatureAccessContext { rbprojx = rbprojx };
            access.OnReadAccess(FileManager.ReadOnly);
            DisplayDialog(rbprojx, access.model, access.signatures);
        }

        /// <summary>The name and comments typed are written to the project file on OK.</summary>
        private static void DisplayDialog(URI rbprojx, RoburProjectModel model, MasterSignatures signatures)
        {
            using (ProjectProperties dlg = new ProjectProperties())
            {
                dlg.m_Uri = rbprojx;
                dlg.tbName.Text = model.Name;
                dlg.tbComments.Text = model.Comments;
                dlg.tbUri.Text = rbprojx.LocalPath;
                // A non-empty signature list enables Detach even when the project names no master.
                dlg.ShowLink(model.MasterPath, signatures.Files.Count > 0);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                // A detach in the dialog has changed the file: it is read again.
                SignatureAccessContext access = new SignatureAccessContext { rbprojx = rbprojx };
                access.OnReadAccess(FileManager.AccessIntent.ReadWrite);
                // Only these two values come from the dialog; the address box is read-only and the
                // check box is disabled.
                access.model.Name = dlg.tbName.Text;
                access.model.Comments = dlg.tbComments.Text;
                access.OnWriteAccess(FileManager.AccessIntent.ReadWrite);
            }
        }

        /// <summary>A working project names its master; only a project linked to a master, or keeping its signatures, can be detached.</summary>
        private void ShowLink(string master, bool signed)
        {
            cbIsMasterProject.Checked = master == null;
            cbIsMasterProject.Text = master == null ? "Master project" : "Master project: " + master;
            // Example: a project whose file names no master but whose folder still has signatures
            // shows as a master project, yet Detach stays enabled.
            btnDetach.Enabled = master != null || signed;
        }

        /// <summary>After the question is answered yes, the project is cut from its master: its signatures are dropped.</summary>
        private void btnDetach_Click(object sender, EventArgs e)
        {
            if (UiExtension.ShowMsgBox("Detach the project from its master project?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            URI folder = URI.Parse(Path.GetDirectoryName(m_Uri.LocalPath));
            new DetachContext { signaturesUri = folder.Combine(MasterSignatures.FileName), rbprojx = m_Uri }.ExecuteWithAccess(FileManager.AccessIntent.ReadWrite);
            // After the detach the project names no master and has no signatures, so the dialog
            // shows it as a master project and disables Detach.
            ShowLink(null, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            lbName = new Label { Text = "Name", Location = new Point(12, 15), AutoSize = true };
            tbName = new TextBox { Name = "tbName", Location = new Point(110, 12), Width = 330 };
            lbComments = new Label { Text = "Comments", Location = new Point(12, 45), AutoSize = true };
            tbComments = new TextBox { Name = "tbComments", Location = new Point(110, 42), Size = new Size(330, 60), Multiline = true };
            tbUri = new TextBox { Name = "tbUri", Location = new Point(110, 112), Width = 330, ReadOnly = true };
            cbIsMasterProject = new CheckBox { Name = "cbIsMasterProject", Location = new Point(12, 142), Size = new Size(345, 24), AutoEllipsis = true, Enabled = false };
            lbAddress = new Label { Text = "Address", Location = new Point(12, 115), AutoSize = true };
            btnDetach = new Button { Name = "btnDetach", Text = "Detach", Location = new Point(365, 142) };
            btnDetach.Click += btnDetach_Click;
            Controls.AddRange(new Control[] { lbName, tbName, lbComments, tbComments, lbAddress, tbUri, cbIsMasterProject, btnDetach });
            ClientSize = new Size(455, 175);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Text = "Project Properties";
        }

    }

}
