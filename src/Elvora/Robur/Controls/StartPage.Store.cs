using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.Core;
using Elvora.ApplicationPlatform.Core.FileManager;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.FoundationClasses;
using Elvora.Robur.UltimateTools;

namespace Elvora.Robur.Controls
{
    /// <summary>The Start page's web store: its drive, and the cloud panel that sits on the page until it is skipped.</summary>
    internal partial class StartPage
    {
        private Marketing marketing;

        /// <summary>The roots of the web stores, listed after the drives.</summary>
        private static IEnumerable<DriveReference> StoreDrives
        {
            get { return DBURI.DataSources.Select(uri => new DriveReference(DBURI.GetScheme(uri).Title, uri)); }
        }

        /// <summary>
        /// The cloud panel heads the news unless it was skipped: its Signup signs in to the web
        /// store as Enter does, its Skeep hides it for good. The host's HotCommand, which the
        /// panel's cloud button runs, reaches the page.
        /// </summary>
        private void InitializeStore()
        {
            string skipped;
            if (!RootDataSave.Current.TryGetString(Marketing.SkippedSetting, out skipped))
            {
                marketing = new Marketing { Dock = DockStyle.Top, Height = 140 };
                marketing.Signup += BtnEnter_Click;
                marketing.Skeep += delegate
                {
                    marketing.Visible = false;
                    RootDataSave.Current.SetString(Marketing.SkippedSetting, "true");
                };
                gpNews.Controls.Add(marketing);
            }

            ApplicationPlatform.ApplicationHost.Current.Commands["HotCommand"] = OnHotCommand;
        }

        /// <summary>A local folder's path, or a store's address.</summary>
        private static string Address(URI uri)
        {
            return uri.IsLocal ? uri.LocalPath : uri.ToString();
        }

        /// <summary>A store's file or folder is downloaded into its copy in the cache; a local one is there.</summary>
        private static void Download(URI uri)
        {
            if (!uri.IsLocal)
                ((IResource2)DBURI.Open(uri)).Download(null, uri.LocalPath);
        }

        /// <summary>A store's folder takes the changed files of its copy in the cache.</summary>
        private static void Upload(URI folder)
        {
            if (!folder.IsLocal)
                DBURI.Upload(folder);
        }

        private static void CreateFolder(URI folder, string name)
        {
            if (folder.IsLocal)
                Directory.CreateDirectory(folder.Combine(name).LocalPath);
            else
                ((IResource2)DBURI.Open(folder)).CreateFolder(name);
        }

        private static void DeleteResource(IResource resource)
        {
            if (resource is IResource2)
                ((IResource2)resource).Delete();
            else
                Directory.Delete(resource.Url.LocalPath, true);
        }

        /// <summary>A hot command names itself in quotes before its arguments: 'Cloud' shows the web store's root.</summary>
        private void OnHotCommand(string args)
        {
            if (!args.StartsWith("'Cloud'"))
                return;
            DriveReference store = StoreDrives.FirstOrDefault();
            if (store == null)
            {
                UiExtension.ShowMsgBox("The web store's address is not set.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            m_SelectedPath.Clear();
            m_SelectedPath.Add(store);
            RefreshProjectsList(true);
        }
    }
}
