/*
 * Holds one plugin's descriptor: a Guid id, a name, a path and an array of dependency Guids. Each
 * is read and written only through its own get and set method pair, with no checks and no defaults
 * beyond the field defaults.
 */
using System;
using System.Diagnostics;

using System.Xml.Serialization;

namespace App.Plugins.Models
{
    [DebuggerDisplay("{FriendlyName,nq}")]
    internal class PluginInfo
    {
        private Guid id;
        private string name;
        private string path;
        private Guid[] dependencies;
        public Guid GetId()
        {
            return id;
        }
        public void SetId(Guid value)
        {
            id = value;
        }
        public string GetName()
        {
            return name;
        }
        public void SetName(string value)
        {
            name = value;
        }
        public string GetPath()
        {
            return path;
        }
        public void SetPath(string value)
        {
            path = value;
        }
        /// <summary>
        /// Returns the stored array itself, not a copy, so a caller's changes to its elements show
        /// here; it is null until SetDependencies is called.
        /// </summary>
        public Guid[] GetDependencies()
        {
            return dependencies;
        }
        public void SetDependencies(Guid[] value)
        {
            dependencies = value;
        }
    }
}
