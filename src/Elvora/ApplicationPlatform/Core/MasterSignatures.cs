using System;
using System.Collections.Generic;
using System.IO;
using Elvora.FoundationClasses;
using Elvora.Stg;

namespace Elvora.ApplicationPlatform.Core
{
    /// <summary>
    /// The hashes of a working project's files as they last matched its master, kept in the
    /// project folder: a file whose hash differs has changed on that side since.
    /// </summary>
    public class MasterSignatures
    {
        public const string FileName = "master.signatures";

        private readonly Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>The hash of each file by its path inside the project folder.</summary>
        public Dictionary<string, string> Files
        {
            get { return files; }
        }

        /// <summary>The signatures kept in the project folder; none when there are none.</summary>
        public static MasterSignatures Load(URI folder)
        {
            MasterSignatures signatures = new MasterSignatures();
            URI file = folder.Combine(FileName);
            if (File.Exists(file.LocalPath))
            {
                foreach (StgNode node in StgNode.Load(file.LocalPath).ValueNodes)
                    signatures.files[node.GetAttributeString("Path")] = node.Value;
            }

            return signatures;
        }

        public void Save(URI folder)
        {
            StgNode root = new StgNode(null, "Signatures");
            foreach (KeyValuePair<string, string> file in files)
            {
                StgNode node = new StgNode(root, "File");
                node.SetAttributeString("Path", file.Key);
                node.Value = file.Value;
            }

            root.Save(folder.Combine(FileName).LocalPath);
        }
    }
}
