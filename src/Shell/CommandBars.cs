using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using App.Plugins;
using ToolStrips;
using Data.Documents;
using Data.Modules;
using Data.Schemas;
using Elvora.Controls.Common;
using Elvora.Robur;
using Elvora.Robur.Controls;
using Elvora.Robur.UI;
using Elvora.UI.Dock;
using ToolWindows;

namespace Shell
{
    /// <summary>
    /// The command line, docked at the bottom; the toolbars in a panel below the main menu: the
    /// editing commands, and the user's chosen toolbar set; Tools > Customize toolbars... and
    /// Help > Plugins....
    /// </summary>
    internal class CommandBars
    {
        private readonly ToolStripEx userToolbar = new ToolStripEx { Text = "User toolbar" };

        public CommandBars(MainFormHost form)
        {
            form.Windows.Add("CommandLineView", new ToolWindowInfo { Title = "Command line", Create = () => CommandLineView.Instance }, ToolWindowDocking.Bottom);
            form.ToolsMenu.DropDownItems.Add("Customize toolbars...", null, delegate
            {
                if (UserToolbarsDlg.Execute(AppCommon.ToolbarPath))
                    ShowUserToolbar();
            });
            form.HelpMenu.DropDownItems.Add("Plugins...", null, delegate { PluginListDlg.Execute(); });
            Toolbars = new ToolStripPanel { Dock = DockStyle.Top };
            form.Controls.Add(Toolbars);
            form.Controls.SetChildIndex(Toolbars, form.Controls.GetChildIndex(form.MainMenu));
            // Command items load their icon through the application host, which is there once
            // the window loads.
            form.Load += delegate
            {
                Commands = new PluginToolStrip("Commands", CommandRecords());
                Toolbars.Join(userToolbar, 0);
                Toolbars.Join(Commands, 0);
                ShowUserToolbar();
            };
        }

        /// <summary>The panel of the main window's toolbars.</summary>
        public ToolStripPanel Toolbars { get; private set; }

        public PluginToolStrip Commands { get; private set; }

        public ToolStripEx UserToolbar
        {
            get { return userToolbar; }
        }

        /// <summary>The chosen toolbar set as the user toolbar, hidden when it has nothing.</summary>
        public void ShowUserToolbar()
        {
            UserToolbarsDlg.FillToolbar(userToolbar, AppCommon.ToolbarPath);
            userToolbar.Visible = userToolbar.Items.Count > 0;
            userToolbar.Size = userToolbar.PreferredSize;
        }

        /// <summary>A button for each editing command, and an item for each clipboard and selection command.</summary>
        private static DocumentRecord[] CommandRecords()
        {
            List<DocumentRecord> records = new[] { "Move", "Copy", "Rotate", "Scale", "Mirror", "Align" }
                .Select(name => new DocumentRecord(name, name.ToLowerInvariant(), new ModuleBase[0])).ToList();
            records.Add(new DocumentRecord("Clipboard", null, new[] { "cutclip", "copyclip", "pasteclip", "clear", "cancel" }.Select(name => (ModuleBase)new SchemaRecord(name)).ToArray()));
            return records.ToArray();
        }
    }
}
