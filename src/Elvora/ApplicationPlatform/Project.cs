namespace Elvora.ApplicationPlatform
{
    /// <summary>A project: the documents opened together and their undo history.</summary>
    public class Project
    {
        public Project(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
