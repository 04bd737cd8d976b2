/*
 * Keeps recent project paths as strings, newest first, and stores each one as a Project child
 * node. Current returns the part registered as RecentProjects in the current root settings.
 * Modified is raised by Add but not by loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elvora.FoundationClasses;
using Elvora.Stg;

namespace Elvora.ApplicationPlatform.UserSettings
{
    /// <summary>The project files opened last, newest first, kept in the user settings.</summary>
    public class RecentProjects : IStgSerializable
    {
        private const int Capacity = 10;

        private readonly List<string> paths = new List<string>();

        public static RecentProjects Current
        {
            get { return RootDataSave.Current.GetPart<RecentProjects>("RecentProjects"); }
        }

        public IEnumerable<URI> Items
        {
            // Returns a fresh list of parsed URIs, so a later Add does not alter an enumeration
            // already taken.
            get { return paths.Select(URI.Parse).ToList(); }
        }

        public event EventHandler Modified;

        /// <summary>Puts the project first; the oldest beyond the capacity drop out.</summary>
        public void Add(URI uri)
        {
            // Removing first keeps each path only once. Re-adding a stored path moves it to the
            // front with the count unchanged. A new path added when ten are stored makes eleven,
            // and RemoveAt(10) drops the oldest.
            paths.Remove(uri.PathAndQueryAndFragment);
            paths.Insert(0, uri.PathAndQueryAndFragment);
            if (paths.Count > Capacity)
                paths.RemoveAt(Capacity);
            if (Modified != null)
                Modified(this, EventArgs.Empty);
        }

        public void LoadFromStg(StgNode node)
        {
            paths.Clear();
            paths.AddRange(node.ValueNodes.Select(project => project.Value));
        }

        public void SaveToStg(StgNode node)
        {
            foreach (string path in paths)
                new StgNode(node, "Project").Value = path;
        }
    }
}
