using System;
using System.IO;

namespace Elvora.FoundationClasses
{
    /// <summary>The address of a document: a local file path or a URL.</summary>
    public class URI
    {
        private readonly Uri uri;

        private URI(Uri uri)
        {
            this.uri = uri;
        }

        public static URI Parse(string text)
        {
            Uri uri;
            if (!Uri.TryCreate(text, UriKind.Absolute, out uri))
            {
                // Mono reads a rooted path as a file address, but not the root alone.
                string path = System.IO.Path.GetFullPath(text);
                uri = path == "/" ? new Uri("file:///") : new Uri(path);
            }
            return new URI(uri);
        }

        public bool IsLocal
        {
            get { return uri.IsFile; }
        }

        /// <summary>The file at a local address; for a store's address, its copy in the store's local cache.</summary>
        public string LocalPath
        {
            get { return IsLocal ? uri.LocalPath : WebFileSystem.WebFileScheme.GetLocalPath(uri.AbsoluteUri); }
        }

        public string User
        {
            get { return uri.UserInfo; }
        }

        public string Host
        {
            get { return uri.Host; }
        }

        public int Port
        {
            get { return uri.Port; }
        }

        public string FileName
        {
            get { return System.IO.Path.GetFileName(uri.LocalPath.TrimEnd('/', '\\')); }
        }

        /// <summary>The last part of the address without its extension: a project's or folder's name.</summary>
        public string Name
        {
            get { return System.IO.Path.GetFileNameWithoutExtension(FileName); }
        }

        /// <summary>The address as Parse reads it back: the unescaped path of a local one, the whole of a remote one.</summary>
        public string PathAndQueryAndFragment
        {
            get { return IsLocal ? uri.LocalPath : uri.AbsoluteUri; }
        }

        /// <summary>The address of the named item inside this one; ".." names the parent.</summary>
        public URI Combine(string name)
        {
            return IsLocal ? Parse(System.IO.Path.GetFullPath(System.IO.Path.Combine(uri.LocalPath, name)))
                           : new URI(new Uri(new Uri(uri.AbsoluteUri.TrimEnd('/') + "/"), name));
        }

        public URI Append(string name)
        {
            return Combine(name);
        }

        /// <summary>Whether a file or folder is at a local address; a remote one is not looked up here.</summary>
        public bool Exists(FileManager.AccessIntent intent)
        {
            return IsLocal && (File.Exists(uri.LocalPath) || Directory.Exists(uri.LocalPath));
        }

        public override string ToString()
        {
            return uri.ToString();
        }
    }
}
