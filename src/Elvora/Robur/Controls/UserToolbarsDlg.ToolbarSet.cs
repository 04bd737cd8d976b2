using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Elvora.ApplicationPlatform;

namespace Elvora.Robur.Controls
{
    /// <summary>The controls of the dialog, the set being edited, and what shows a set as a toolbar.</summary>
    internal partial class UserToolbarsDlg
    {
        private IContainer components;
        private Label label1, label2, label3, label4, label5;
        private SplitContainer splitContainer1, splitContainer2, splitContainer3;
        private TreeView tvToolbar;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem tsmAddFolder, tsmRemove;
        private ImageList imageListStd, imageListTrg;
        private ListView lvAll;
        private ColumnHeader columnHeader1, columnHeader2;
        private ComboBox cbTolbars;
        private Button button1, button2, btnAddToolbar, btnRemoveToolbar, btnSetHotKey, btnRemoveHotKey;
        private Panel panel1, panel2;
        private TextBox tbHotKey, tbFilter, tbName;
        private CheckBox checkBox1, checkBox2, checkBox3;
        private RadioButton radioButton1, radioButton2, radioButton3;
        private TabControl tabControl1;
        private TabPage tpGeneral, tpExtended, tpColor, tpPar;

        /// <summary>The kind of an item of a set, kept in the Tag of its node in the tree.</summary>
        private enum ToolbarItemKind
        {
            Toolbar,
            Command,
            Folder
        }

        private readonly List<ToolbarItem> Toolbars = new List<ToolbarItem>();

        /// <summary>Hot keys by command; nothing sets them and no set file holds them.</summary>
        private readonly Dictionary<string, string> HotKeys = new Dictionary<string, string>();

        /// <summary>Whether the text matches the pattern, where * stands for any run of characters.</summary>
        private static bool StringMatch(string text, string pattern)
        {
            return Regex.IsMatch(text, "^" + Regex.Escape(pattern).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        /// <summary>Shows the set of the toolbar file, read anew when asked, and its name.</summary>
        private void ChangeToolbarForm(bool reload)
        {
            if (reload)
            {
                new ToolbarPersistence().LoadToolbarSet(AppCommon.ToolbarPath, Toolbars, HotKeys);
                RestoreActiveToolbar();
            }

            tbName.Text = Path.GetFileNameWithoutExtension(AppCommon.ToolbarPath);
        }

        /// <summary>The node if it is a folder, else the folder it is in; null for the top.</summary>
        private static TreeNode FolderOf(TreeNode node)
        {
            return node == null || Equals(node.Tag, ToolbarItemKind.Folder) ? node : node.Parent;
        }

        /// <summary>
        /// Fills the strip with the set of the toolbar file: a button for each command, which
        /// runs the menu command of its name, and a drop-down for each folder.
        /// </summary>
        public static void FillToolbar(ToolStrip strip, string path)
        {
            List<ToolbarItem> items = new List<ToolbarItem>();
            new ToolbarPersistence().LoadToolbarSet(path, items, new Dictionary<string, string>());
            strip.Items.Clear();
            strip.Items.AddRange(items.Select(CreateToolItem).ToArray());
        }

        private static ToolStripItem CreateToolItem(ToolbarItem item)
        {
            if (item.Kind == ToolbarItemKind.Folder)
            {
                ToolStripDropDownButton folder = new ToolStripDropDownButton(item.Title);
                folder.DropDownItems.AddRange(item.Children.Select(CreateToolItem).ToArray());
                return folder;
            }

            MenuCommand command = PlatformApp.Instance.MenuBar().CommandGroups.SelectMany(g => g.Commands).FirstOrDefault(c => c.UIName == item.Title);
            ToolStripItem button = new ToolStripButton(item.Title) { DisplayStyle = ToolStripItemDisplayStyle.Text, Enabled = command != null };
            button.Click += delegate { command.Execute(); };
            return button;
        }
    }
}
