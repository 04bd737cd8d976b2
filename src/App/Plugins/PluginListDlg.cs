/*
 * Builds a details-view table of the plug-ins in the given factory's list. Each row holds the
 * name, id, file path, the plug-ins it depends on and whether the factory has started it. Execute
 * shows the table modally for the active shell's factory and disposes it on close.
 */
using System.Linq;
using System.Windows.Forms;
using App.Plugins.Models;
using Elvora.ApplicationPlatform.Plugins;
using Elvora.Controls.Dialogs;

namespace App.Plugins
{
    /// <summary>The plug-ins of the plug-in list: name, id, file, those they depend on, and whether they started.</summary>
    internal class PluginListDlg : SimpleDlg
    {
        public PluginListDlg(PluginFactory factory)
        {
            Text = "Plugins";
            ClientSize = new System.Drawing.Size(640, 180);
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            foreach (string column in new[] { "Name", "Id", "File", "Depends on", "State" })
                list.Columns.Add(column, column == "Id" ? 230 : 90);
            foreach (PluginInfo plugin in factory.Plugins)
                list.Items.Add(new ListViewItem(new[] { plugin.GetName(), plugin.GetId().ToString(), plugin.GetPath(),
                    string.Join(", ", plugin.GetDependencies().Select(id => factory.Plugins.FindById(id) == null ? id.ToString() : factory.Plugins.FindById(id).GetName())),
                    factory.IsStarted(plugin) ? "Started" : "Not started" }));
            Controls.Add(list);
        }

        public static void Execute()
        {
            using (PluginListDlg dlg = new PluginListDlg(Elvora.ApplicationEnvironment.Application.Environment.ActiveShell.PluginFactory))
                dlg.ShowDialog();
        }
    }
}
