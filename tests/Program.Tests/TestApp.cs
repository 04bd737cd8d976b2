using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Shell;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// The program started once per test run through its own entry point, on its own UI thread;
    /// tests reach its main window and drive it as a user would.
    /// </summary>
    internal static class TestApp
    {
        private static readonly object sync = new object();
        private static MainFormHost form;

        public static Exception Failure { get; private set; }

        public static MainFormHost Form
        {
            get
            {
                lock (sync)
                {
                    if (form == null)
                    {
                        Start();
                    }

                    return form;
                }
            }
        }

        /// <summary>The fresh folder the program keeps its user settings in for this run.</summary>
        public static string SettingsFolder { get; private set; }

        private static void Start()
        {
            SettingsFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "robur-tests-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(SettingsFolder);
            Environment.SetEnvironmentVariable(Elvora.ApplicationPlatform.UserSettings.RootDataSave.FolderVariable, SettingsFolder);
            Environment.SetEnvironmentVariable(Elvora.ApplicationPlatform.Core.KnownFolderAPI.ProjectsVariable, System.IO.Path.Combine(SettingsFolder, "Projects"));
            // Mono's file dialog opens in the folder it showed last, kept in the user's home; when that
            // folder is gone it blocks on a message box. The run starts it in the temporary folder.
            Type dialogConfig = Type.GetType("System.Windows.Forms.MWFConfig, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            if (dialogConfig != null)
            {
                dialogConfig.GetMethod("SetValue", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { "FileDialog", "LastFolder", System.IO.Path.GetTempPath() });
            }

            Thread ui = new Thread(() =>
            {
                try
                {
                    // Executing the assembly makes it the entry assembly, as a real start does.
                    AppDomain.CurrentDomain.ExecuteAssembly(typeof(MainFormHost).Assembly.Location, new string[0]);
                }
                catch (Exception e)
                {
                    Failure = e;
                }
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            form = WaitFor(() => Application.OpenForms.OfType<MainFormHost>().FirstOrDefault(f => f.Visible && f.IsHandleCreated));
            Assert.True(form != null, "the main window did not open: " + Failure);
        }

        /// <summary>Runs the function on the UI thread and returns its result.</summary>
        public static T Run<T>(Func<T> function)
        {
            return (T)Form.Invoke(function);
        }

        public static void Run(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>Finds a menu item by its texts from the main menu down.</summary>
        public static ToolStripMenuItem Menu(params string[] path)
        {
            return Run(() =>
            {
                ToolStripItemCollection items = Form.MainMenuStrip.Items;
                ToolStripMenuItem item = null;
                foreach (string text in path)
                {
                    item = items.OfType<ToolStripMenuItem>().First(i => i.Text == text);
                    items = item.DropDownItems;
                }

                return item;
            });
        }

        /// <summary>Clicks the item without waiting, for items that open a modal dialog.</summary>
        public static void Click(ToolStripItem item)
        {
            Form.BeginInvoke(new Action(item.PerformClick));
        }

        /// <summary>Waits for a shown window of the type.</summary>
        public static T WaitForForm<T>() where T : System.Windows.Forms.Form
        {
            return WaitFor(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible));
        }

        /// <summary>Polls until the value appears or ten seconds pass.</summary>
        public static T WaitFor<T>(Func<T> probe) where T : class
        {
            for (int i = 0; i < 200; i++)
            {
                T value = probe();
                if (value != null)
                {
                    return value;
                }

                Thread.Sleep(50);
            }

            return null;
        }
    }
}
