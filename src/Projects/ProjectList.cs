using App.Project;
using System.Collections.Generic;
using Elvora.ApplicationPlatform;

namespace Projects
{
	/// <summary>
	/// Collection of projects that stores projects
	/// </summary>
	internal class ProjectList : IProjectList
	{
		/// <summary>
		/// The live list is handed out by GetProjectItems, so outside edits change Count and
		/// indexing here.
		/// </summary>
		private List<ProjectHost> projects = new List<ProjectHost>();

		/// <summary>
		/// List of projects
		/// </summary>
		public List<ProjectHost> GetProjectItems() => this.projects;

		public int Count => this.projects.Count;

		/// <summary>
		/// Each access calls CurrentProject() on the stored host, so the Project comes from the host on every
		/// read.
		/// </summary>
		public Project this[int index] => this.projects[index].CurrentProject();

		public IEnumerator<Project> GetEnumerator()
		{
			for (int index = 0; index < this.projects.Count; index++)
			{
				yield return this[index];
			}
		}

		public int IndexOf(Project project)
		{
			for (int i = 0; i < this.projects.Count; i++)
			{
				if (this[i] == project)
				{
					return i;
				}
			}
			// -1 means no match.
			return -1;
		}
	}
}
