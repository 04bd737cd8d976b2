using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elvora.ApplicationEnvironment;

namespace Elvora.ApplicationPlatform
{
    /// <summary>The platform's view of the running program: the commands of its main window's menus.</summary>
    public class PlatformApp
    {
        private static readonly PlatformApp instance = new PlatformApp();
        private MenuBar menuBar;

        public static PlatformApp Instance
        {
            get { return instance; }
        }

        /// <summary>The main window's menu bar, read when first asked for.</summary>
        public MenuBar MenuBar()
        {
            return menuBar ?? (menuBar = new MenuBar(ApplicationHost.Current.MainForm.MainMenuStrip));
        }

        /// <summary>The 16-pixel icon of the platform's images by its file name.</summary>
        public Image SmallIcon(string name)
        {
            return Imaging.ResourceLoader.CreateImage(16, name);
        }

        /// <summary>Tells the user of a mistake, the caption naming where it was made.</summary>
        public void ShowWarning(string caption, string message)
        {
            MessageBox.Show(ApplicationHost.Current.MainForm, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    /// <summary>The commands of a menu strip: a group for each menu, the commands of its items in menu order.</summary>
    public class MenuBar
    {
        public MenuBar(MenuStrip menu)
        {
            CommandGroups = menu.Items.OfType<ToolStripMenuItem>().Select(item => new CommandGroup(item)).ToList();
        }

        public List<CommandGroup> CommandGroups { get; private set; }

        /// <summary>The command of the id: its place among all commands in menu order.</summary>
        public MenuCommand GetCommand(int id)
        {
            return CommandGroups.SelectMany(g => g.Commands).ElementAt(id);
        }
    }

    public class CommandGroup
    {
        private readonly List<MenuCommand> commands = new List<MenuCommand>();

        public CommandGroup(ToolStripMenuItem menu)
        {
            Name = menu.Text;
            Add(menu);
        }

        public string Name { get; private set; }

        public IEnumerable<MenuCommand> Commands
        {
            get { return commands; }
        }

        /// <summary>The items without a submenu are the commands; those with one give theirs.</summary>
        private void Add(ToolStripMenuItem menu)
        {
            foreach (ToolStripMenuItem item in menu.DropDownItems.OfType<ToolStripMenuItem>())
                if (item.HasDropDownItems)
                    Add(item);
                else
                    commands.Add(new MenuCommand(this, item));
        }
    }

    /// <summary>A menu item as a command: its text, its image, and a click.</summary>
    public class MenuCommand : ICommand
    {
        private readonly ToolStripMenuItem item;

        public MenuCommand(CommandGroup group, ToolStripMenuItem item)
        {
            Group = group;
            this.item = item;
        }

        public CommandGroup Group { get; private set; }

        public string UIName
        {
            get { return item.Text.Replace("&", ""); }
        }

        public Image NormalImage
        {
            get { return item.Image; }
        }

        public string ToolTip
        {
            get { return UIName; }
        }

        /// <summary>The key its image is loaded by: its menu and its name.</summary>
        public string ImagePath
        {
            get { return Group.Name + "/" + UIName; }
        }

        public void Execute()
        {
            item.PerformClick();
        }
    }
}
