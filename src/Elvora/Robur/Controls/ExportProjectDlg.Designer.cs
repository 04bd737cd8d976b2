using System.Windows.Forms;

namespace Elvora.Robur.Controls
{
    internal partial class ExportProjectDlg
    {
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private Label lEnterName;
        private TextBox tbName;
        private Label lSelectPath;
        private TextBox tbPath;
        private Label lSelectFormat;
        private Elvora.Controls.ComboBox cbFormat;
        private Button btnBrowse;
    }
}
