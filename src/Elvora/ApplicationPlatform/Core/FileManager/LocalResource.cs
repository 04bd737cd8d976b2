/*
 * Wraps a URI and answers questions about the local path it names, checking the disk on every
 * call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elvora.FoundationClasses;

namespace Elvora.ApplicationPlatform.Core.FileManager
{
    /// <summary>A file or folder of the local file system.</summary>
    public class LocalResource : IResource
    {
        public LocalResource(URI url)
        {
            Url = url;
        }

        public URI Url { get; private set; }

        /// <summary>
        /// True only when a directory exists at the path; a file or a missing path gives false.
        /// </summary>
        public bool Folder
        {
            get { return Directory.Exists(Url.LocalPath); }
        }

        public DateTime Modifed
        {
            get { return Folder ? Directory.GetLastWriteTime(Url.LocalPath) : File.GetLastWriteTime(Url.LocalPath); }
        }

        public IEnumerable<IResource> List()
        {
            // Lists the folder's direct entries in ordinal order, which is case-sensitive (B sorts
            // before a), and wraps each in a new LocalResource. Directory.GetFileSystemEntries
            // throws when the path is not a directory.
            return Directory.GetFileSystemEntries(Url.LocalPath).OrderBy(path => path, StringComparer.Ordinal)
                .Select(path => (IResource)new LocalResource(URI.Parse(path)));
        }
    }
}
