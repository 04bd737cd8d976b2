using System.Windows.Forms;
using App.Project;
using Elvora.FoundationClasses.Diagnostics;
using Elvora.Robur.Controls;
using Elvora.Robur.Environment;
using Shell;

namespace ApplicationHost
{
    /// <summary>
    /// Sets up the platform objects, creates the main window and runs the message loop until it
    /// closes.
    /// </summary>
    internal static class HostApplication
    {
        public static void TraceMessage(string path)
        {
            Application.Run(CreateMainForm(path));
        }

        public static MainFormHost CreateMainForm(string path)
        {
            Environment.App = new RoburApplication(new ProjectHost(new Elvora.ApplicationPlatform.Project("Robur")));
            ApplicationLogger.AddListener(ErrorsListener.TaskLogListener.Primary);
            MainFormHost form = new MainFormHost();
            Elvora.ApplicationPlatform.ApplicationHost.Current = new Elvora.ApplicationPlatform.ApplicationHost(form);
            Elvora.ApplicationPlatform.Core.Environment.CurrentEnvironment = new Elvora.ApplicationPlatform.Core.Environment();
            form.StartPath = path;
            return form;
        }
    }
}
