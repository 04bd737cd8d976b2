using System;
using System.Collections.Generic;
using App.Plugins.Models;

namespace App.Plugins
{
    /// <summary>
    /// Plugin descriptors kept in list order; duplicate ids are not rejected when added.
    /// </summary>
    internal class PluginList : List<PluginInfo>
    {
        public void LoadFromPath(string path)
        {
        }
        public void LoadFromStream(System.IO.Stream stream)
        {
        }
        public PluginInfo FindById(Guid id)
        {
            return null;
        }
    }
}
