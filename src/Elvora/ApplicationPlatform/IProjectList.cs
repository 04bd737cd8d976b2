/*
 * Read-only indexed list of projects: count, access by position, enumeration and position lookup.
 */
using System.Collections.Generic;

namespace Elvora.ApplicationPlatform
{
    public interface IProjectList
    {
        int Count { get; }

        Project this[int index] { get; }

        IEnumerator<Project> GetEnumerator();

        int IndexOf(Project project);
    }
}
