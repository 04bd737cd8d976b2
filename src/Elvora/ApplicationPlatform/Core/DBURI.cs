using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elvora.ApplicationPlatform.Core.FileManager;
using Elvora.ApplicationPlatform.Errors;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.FoundationClasses;

namespace Elvora.ApplicationPlatform.Core
{
    /// <summary>The places projects are kept in, and the resources at an address.</summary>
    public static class DBURI
    {
        /// <summary>The schemes of the stores opened so far, by their addresses.</summary>
        private static readonly Dictionary<string, IScheme> schemes = new Dictionary<string, IScheme>();

        /// <summary>The local drives and the project drives of the settings that are local folders.</summary>
        public static IEnumerable<DriveReference> Drives
        {
            get
            {
                foreach (DriveInfo drive in DriveInfo.GetDrives().Where(d => d.IsReady && (d.DriveType == DriveType.Fixed || d.DriveType == DriveType.Network || d.DriveType == DriveType.Removable)))
                    yield return new DriveReference(drive.Name, URI.Parse(drive.RootDirectory.FullName));
                foreach (KeyValuePair<string, string> drive in KnownFolderAPI.Settings.Drives)
                {
                    URI uri = URI.Parse(drive.Value);
                    if (uri.IsLocal)
                        yield return new DriveReference(drive.Key, uri);
                }
            }
        }

        /// <summary>The data stores projects can be kept in besides the drives: the web store of the user settings.</summary>
        public static IEnumerable<URI> DataSources
        {
            get
            {
                string address;
                if (RootDataSave.Current.TryGetString(Robur.Controls.StartPage.StoreAddressSetting, out address))
                    yield return URI.Parse(address);
            }
        }

        /// <summary>The file or folder at the address: a local one, or one of a web store through its scheme.</summary>
        public static IResource Open(URI uri)
        {
            if (uri.IsLocal)
                return new LocalResource(uri);
            return GetScheme(uri).Open(Uri.UnescapeDataString(new Uri(uri.ToString()).AbsolutePath), null);
        }

        /// <summary>The scheme of the store at the address, registered when first asked for; only web stores are served.</summary>
        public static IScheme GetScheme(URI uri)
        {
            Uri address = new Uri(uri.ToString());
            if (address.Scheme != Uri.UriSchemeHttp && address.Scheme != Uri.UriSchemeHttps)
                throw new ApplicationPlatformException("No store serves " + uri);
            string key = address.GetLeftPart(UriPartial.Authority) + "/";
            IScheme scheme;
            if (!schemes.TryGetValue(key, out scheme))
                schemes.Add(key, scheme = new WebFileSystem.WebFileScheme(key));
            return scheme;
        }

        /// <summary>Signs in to the store of the address; returns the login.</summary>
        public static string Connect(URI uri)
        {
            return GetScheme(uri).Connect();
        }

        /// <summary>
        /// The folder of a store's project file, downloaded into its copy in the cache and, unless
        /// read only, locked for this user while the store answers; null when read only. Offline
        /// the cache serves what was downloaded.
        /// </summary>
        public static IResource2 Fetch(URI file, bool readOnly)
        {
            URI folder = file.Combine(FoundationClasses.FileManager.ProjectDir);
            IResource2 resource = (IResource2)Open(folder);
            if (!readOnly && resource.CheckOnline())
                resource.LockWrite();
            resource.Download(null, folder.LocalPath);
            return readOnly ? null : resource;
        }

        /// <summary>Sends a store's folder from its copy in the cache: the folder is made when missing, then each changed file goes.</summary>
        public static void Upload(URI folder)
        {
            IResource2 parent = (IResource2)Open(folder.Combine(FoundationClasses.FileManager.ProjectDir));
            ((IResource2)parent.CreateFolder(folder.FileName)).Upload(folder.LocalPath);
        }
    }
}
