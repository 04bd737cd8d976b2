/*
 * Keeps plugin descriptors in a list, filled from XML with one entry per PluginInfo child of the
 * root, and finds entries by Guid id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using App.Plugins.Models;

namespace App.Plugins
{
    internal class PluginList : List<PluginInfo>
    {
        public void LoadFromPath(string path)
        {
            using (System.IO.Stream stream = System.IO.File.OpenRead(path))
                LoadFromStream(stream);
        }
        /// <summary>
        /// Adds a descriptor for each PluginInfo element: its Id, Name and Path elements, and the
        /// guid elements of its Dependencies.
        /// </summary>
        public void LoadFromStream(System.IO.Stream stream)
        {
            // Each load appends to what the list already holds; duplicate ids are not checked.
            foreach (XElement element in XDocument.Load(stream).Root.Elements("PluginInfo"))
            {
                PluginInfo plugin = new PluginInfo();
                // A missing or malformed Id makes Guid.Parse throw, and entries added before it
                // stay in the list.
                plugin.SetId(Guid.Parse((string)element.Element("Id")));
                plugin.SetName((string)element.Element("Name"));
                plugin.SetPath((string)element.Element("Path"));
                plugin.SetDependencies(element.Elements("Dependencies").Elements().Select(e => Guid.Parse(e.Value)).ToArray());
                Add(plugin);
            }
        }
        public PluginInfo FindById(Guid id)
        {
            // Returns the first match, or null when no entry has that id.
            return Find(plugin => plugin.GetId() == id);
        }
    }
}
