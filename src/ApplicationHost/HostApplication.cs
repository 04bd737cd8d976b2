/*
 * Starts the program. CreateMainForm builds the platform environment, registers the user settings,
 * creates the application and host, starts the plug-ins and returns the main window with its start
 * path. Run adds the error log listener, runs the message loop on that window and saves the user
 * settings once it closes.
 */
using System.Windows.Forms;
using App.Project;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.FoundationClasses.Diagnostics;
using Elvora.Robur.Controls;
using Elvora.Robur.Environment;
using SharedSettings;
using Shell;

namespace ApplicationHost
{
    /// <summary>
    /// Sets up the platform objects, creates the main window and runs the message loop until it
    /// closes.
    /// </summary>
    internal static class HostApplication
    {
        public static void Run(string path)
        {
            ApplicationLogger.AddListener(ErrorsListener.TaskLogListener.Primary);
            Application.Run(CreateMainForm(path));
            // This runs only after the message loop ends, so settings changed during the session
            // are written once, at exit.
            RootDataSave.Current.Save();
        }

        public static MainFormHost CreateMainForm(string path)
        {
            Elvora.ApplicationPlatform.Core.Environment.CurrentEnvironment = new Elvora.ApplicationPlatform.Core.Environment();
            RootDataSave userSettings = new RootDataSave(RootDataSave.DefaultFileName);
            // The settings object is stored in the interface manager's bag under the GUID of the
            // IUserSettings interface, so the environment above must already exist.
            Elvora.ApplicationPlatform.Core.Environment.CurrentEnvironment.UserInterfaceManager.SaveBag.Set(typeof(IUserSettings).GUID, userSettings);
            userSettings.Register("Shared", SharedStgSettings.GetInstance());
            userSettings.Register("View", CadViewSettings.ViewSettings.Instance);
            Environment.App = new RoburApplication(new ProjectHost(new Elvora.ApplicationPlatform.Project("Robur")));
            // The host is there before the main window, whose Start page already uses it.
            Elvora.ApplicationPlatform.ApplicationHost.Current = new Elvora.ApplicationPlatform.ApplicationHost(null);
            MainFormHost form = new MainFormHost();
            Elvora.ApplicationPlatform.ApplicationHost.Current.MainForm = form;
            // Plug-ins are started from the executable's folder, and only after the main window is
            // attached to the host.
            Elvora.ApplicationEnvironment.Application.Environment.ActiveShell.PluginFactory.Start(System.AppDomain.CurrentDomain.BaseDirectory);
            form.StartPath = path;
            return form;
        }
    }
}
