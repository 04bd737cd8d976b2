namespace Models
{
    /// <summary>A node of a project's model: the base of its records and modules.</summary>
    internal class ProjectNode
    {
    }
}
