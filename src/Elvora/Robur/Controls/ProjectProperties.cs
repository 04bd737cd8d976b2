namespace Elvora.Robur.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.CodeDom.Compiler;

    using Elvora.ApplicationPlatform.Core;
using Elvora.Cad.Foundation;
    using Elvora.Controls.Dialogs;
    using Elvora.Controls.Helpers;
    using Elvora.FoundationClasses;

    /// <summary>
    /// Project properties dialog built on StoredDlg.
    /// </summary>
    internal class ProjectProperties : Elvora.Controls.Dialogs.StoredDlg
    {
        /// <summary>
        /// Holds the signatures URI and the project URI that the detach needs across the access
        /// callbacks nested below.
        /// </summary>
        private sealed class DetachContext
        {
            public URI signaturesUri;
            public URI rbprojx;

            /// <summary>
            /// ExecuteWithAccess, OnAccess and Run form a chain of callbacks. Each one gets its
            /// data through the fields of its context object, not through parameters.
            /// </summary>
            public void ExecuteWithAccess(FileManager.AccessIntent pintent)
            {
            }

            internal sealed class FileAccessContext
            {
                public ProjectProperties.DetachContext context;

                public void OnAccess(FileManager.AccessIntent intent)
                {
                }

                internal sealed class DetachWorkItem
                {
                    public ProjectProperties.DetachContext.FileAccessContext accessContext;
                    public ProjectProperties.DetachContext detachContext;
                    public MasterSignatures signatures4;

                    public void Run()
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Read access and write access arrive through separate callbacks that share one signatures
        /// object.
        /// </summary>
        private sealed class SignatureAccessContext
        {
            public MasterSignatures signatures;

            public void OnReadAccess(FileManager.AccessIntent intent)
            {
            }

            public void OnWriteAccess(FileManager.AccessIntent intent)
            {
            }
        }

        private System.ComponentModel.IContainer components;
        private Label label3;
        private TextBox tbComments;
        private Label label1;
        private TextBox tbName;
        private CheckBox cbIsMasterProject;
        private Label label2;
        private TextBox tbUri;
        private Button btnDetach;

        /// <summary>
        /// The constructor is private, so instances come only from inside this class, through
        /// Execute.
        /// </summary>
        private ProjectProperties()
        {
        }

        /// <summary>
        /// Static entry point taking only the project URI. The model and signatures are handed to
        /// DisplayDialog separately.
        /// </summary>
        public static void Execute(URI rbprojx)
        {
        }

        private static void DisplayDialog(URI rbprojx, RoburProjectModel model, MasterSignatures signatures)
        {
        }

        private void btnDetach_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
        }

        private void InitializeComponent()
        {
        }

    }

}
