using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elvora.ApplicationPlatform;
using Env = Elvora.Robur.Environment.Environment;

namespace Elvora.ApplicationEnvironment
{
    /// <summary>
    /// The application as plug-ins reach it: the shell that runs typed commands, the active
    /// window, the ids of the menu commands, and the services.
    /// </summary>
    public static class Application
    {
        private static readonly ShellEnvironment environment = new ShellEnvironment();
        private static readonly ApplicationServices services = new ApplicationServices();

        public static ShellEnvironment Environment
        {
            get { return environment; }
        }

        public static ApplicationServices Services
        {
            get { return services; }
        }

        /// <summary>The running application, with its named resources.</summary>
        public static ShellEnvironment Current
        {
            get { return environment; }
        }
    }

    public class ShellEnvironment
    {
        private readonly CommandShell shell = new CommandShell();
        private readonly ShellWindow window = new ShellWindow();
        private readonly CommandIdTable commandIds = new CommandIdTable();
        private readonly Dictionary<string, object> resources = new Dictionary<string, object>();

        public CommandShell ActiveShell
        {
            get { return shell; }
        }

        public ShellWindow ActiveWindow
        {
            get { return window; }
        }

        public CommandIdTable ApplicationCommandId
        {
            get { return commandIds; }
        }

        /// <summary>Named resources of the application, such as the default cursor.</summary>
        public IDictionary<string, object> Resources
        {
            get { return resources; }
        }
    }

    /// <summary>The main window, as the owner of dialogs, and the view of its active document.</summary>
    public class ShellWindow : IWin32Window
    {
        public IntPtr Handle
        {
            get { return ApplicationPlatform.ApplicationHost.Current.MainForm.Handle; }
        }

        public object ActiveView
        {
            get { return Env.App.ActiveDocument; }
        }
    }

    /// <summary>The commands of the main window's menus by id: their place in menu order.</summary>
    public class CommandIdTable
    {
        public string ConvertToCmdString(int id)
        {
            return PlatformApp.Instance.MenuBar().GetCommand(id).UIName;
        }

        public string ConvertToImgPath(int id)
        {
            return PlatformApp.Instance.MenuBar().GetCommand(id).ImagePath;
        }
    }

    public class ApplicationServices
    {
        private readonly CreateServices createServices = new CreateServices();

        public CreateServices CreateServices
        {
            get { return createServices; }
        }
    }

    public class CreateServices
    {
        /// <summary>The types of the assemblies the plug-ins were started from.</summary>
        public IEnumerable<Type> Types
        {
            get { return Application.Environment.ActiveShell.PluginFactory.Assemblies.SelectMany(a => a.GetTypes()); }
        }

        /// <summary>The service given, which must be there.</summary>
        public T GetAssert<T>(T service)
        {
            if (service == null)
                throw new InvalidOperationException("The service " + typeof(T).Name + " is not there.");
            return service;
        }

        /// <summary>The named resources of the commands: each menu command under its name.</summary>
        public CommandDictionary GetXmlDictionary()
        {
            return new CommandDictionary(PlatformApp.Instance.MenuBar().CommandGroups.SelectMany(g => g.Commands)
                .GroupBy(c => c.UIName).ToDictionary(g => g.Key, g => (object)g.First()));
        }
    }

    public class CommandDictionary
    {
        public CommandDictionary(IDictionary<string, object> resources)
        {
            DictionaryResources = resources;
        }

        public IDictionary<string, object> DictionaryResources { get; private set; }
    }

    /// <summary>A command that a resource names: its tooltip, the path of its image, and its action.</summary>
    public interface ICommand
    {
        string ToolTip { get; }

        string ImagePath { get; }

        void Execute();
    }

    /// <summary>An object of the application that plug-ins find by its type.</summary>
    public abstract class ApplicationObject
    {
    }
}
