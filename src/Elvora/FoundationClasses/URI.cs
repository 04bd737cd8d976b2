using System;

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
                uri = new Uri(System.IO.Path.GetFullPath(text));
            return new URI(uri);
        }

        public string LocalPath
        {
            get { return uri.LocalPath; }
        }

        public string FileName
        {
            get { return System.IO.Path.GetFileName(uri.LocalPath); }
        }

        public override string ToString()
        {
            return uri.ToString();
        }
    }
}
