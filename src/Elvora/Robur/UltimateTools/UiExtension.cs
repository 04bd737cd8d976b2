/*
 * Shows a message box owned by the currently active form and titled with the application's product
 * name.
 */
using System.Windows.Forms;

namespace Elvora.Robur.UltimateTools
{
    /// <summary>Message boxes over the program's active window.</summary>
    public static class UiExtension
    {
        public static DialogResult ShowMsgBox(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(Form.ActiveForm, text, System.Windows.Forms.Application.ProductName, buttons, icon);
        }
    }
}
