using System.Windows.Forms;

namespace Elvora.ApplicationPlatform.Dialogs
{
    /// <summary>Tells the user of a failure: what was being done, what went wrong and why.</summary>
    public static class ErrorDlg
    {
        public static void Show(string title, string message, string details)
        {
            MessageBox.Show(Form.ActiveForm, message + "\n" + details, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
