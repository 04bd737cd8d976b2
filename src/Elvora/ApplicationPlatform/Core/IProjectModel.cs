using Elvora.FoundationClasses;

namespace Elvora.ApplicationPlatform.Core
{
    /// <summary>A model of a project: a file of the project folder.</summary>
    public interface IProjectModel
    {
        string Name { get; }

        /// <summary>The model's file.</summary>
        URI URI { get; }
    }
}
