using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elvora.ApplicationPlatform.Core.FileManager;
using Elvora.ApplicationPlatform.Errors;
using Elvora.FoundationClasses;

namespace Elvora.ApplicationPlatform.Core
{
    /// <summary>The places projects are kept in, and the resources at an address.</summary>
    public static class DBURI
    {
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

        /// <summary>The data stores projects can be kept in besides the drives; none here.</summary>
        public static IEnumerable<URI> DataSources
        {
            get { return Enumerable.Empty<URI>(); }
        }

        /// <summary>The file or folder at the address; only local ones are served here.</summary>
        public static IResource Open(URI uri)
        {
            if (!uri.IsLocal)
                throw new ApplicationPlatformException("No store serves " + uri);
            return new LocalResource(uri);
        }
    }
}
