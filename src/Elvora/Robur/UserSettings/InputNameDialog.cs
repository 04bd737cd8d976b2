/*
 * Asks the user for one non-empty text value in a modal dialog and hands it back through a ref
 * parameter.
 */
using System.Windows.Forms;
using Elvora.Application.Resources;
using Elvora.Controls.Dialogs;
using Elvora.Robur.UltimateTools;

namespace Elvora.Robur.UserSettings
{
    internal partial class InputNameDialog : StoredDlg
    {
        private InputNameDialog()
            : base(new QuickAndDirtyDialogPersister(Application.Resources.Resources.cFormTitle))
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any result other than Cancel counts as acceptance. An empty box shows an error and
        /// returns false, leaving value with its original contents. Only a non-empty entry is
        /// written back.
        /// </summary>
        public static bool Execute(string title, string description, ref string value)
        {
            InputNameDialog dlg = new InputNameDialog();

            dlg.Text = title;
            dlg.lDescription.Text = description;
            dlg.tbValue.Text = value;

            if (dlg.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }
            else
            {
                if (string.IsNullOrEmpty(dlg.tbValue.Text))
                {
                    UiExtension.ShowMsgBox(Application.Resources.Resources.cEmptyName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }

                value = dlg.tbValue.Text;

                return true;
            }
        }
    }
}
