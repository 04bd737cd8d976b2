using System;
using System.Collections.Generic;
using Elvora.FoundationClasses;

namespace Elvora.ApplicationPlatform.Core.FileManager
{
    /// <summary>A file or folder of a project drive, local or remote.</summary>
    public interface IResource
    {
        URI Url { get; }

        bool Folder { get; }

        DateTime Modifed { get; }

        /// <summary>The files and folders inside a folder.</summary>
        IEnumerable<IResource> List();
    }
}
