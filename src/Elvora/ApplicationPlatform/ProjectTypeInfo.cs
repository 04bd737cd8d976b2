using System;

namespace Elvora.ApplicationPlatform
{
    /// <summary>A kind of project that can be created: its title and the document class that edits its project file.</summary>
    public class ProjectTypeInfo
    {
        public ProjectTypeInfo(string name, Type documentClass)
        {
            Name = name;
            DocumentClass = documentClass;
        }

        public string Name { get; private set; }

        public Type DocumentClass { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
