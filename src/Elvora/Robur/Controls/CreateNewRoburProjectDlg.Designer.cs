namespace Elvora.Robur.Controls
{
    partial class CreateNewRoburProjectDlg
    {
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private System.Windows.Forms.TreeView tvDrives;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.TextBox tbComments;
        private System.Windows.Forms.Label lbComments;
        private System.Windows.Forms.GroupBox gbTemplate;
        private System.Windows.Forms.Panel lTemplate;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.PictureBox pImage;
        private Elvora.Controls.ComboBox cbTemplates;
        private Elvora.Controls.ComboBox cbMaster;
        private System.Windows.Forms.Label lbMaster;
        private System.Windows.Forms.Label lbTemplate;
        private System.Windows.Forms.Label lbTemplateType;
        private Elvora.Controls.ComboBox cbTemplateType;
        private System.Windows.Forms.Label label1;
        private Elvora.Controls.ComboBox cbLocation;
        private System.Windows.Forms.Label lbLocation;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbChangeLocation;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox tbCurLocation;
        private StudyCAD.Common.UI.Waiter waiter;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
