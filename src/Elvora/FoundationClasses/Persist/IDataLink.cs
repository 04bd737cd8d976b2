namespace Elvora.FoundationClasses.Persist
{
    /// <summary>A persistent object of a document, known by its name.</summary>
    public interface IDataLink
    {
        string Name { get; }
    }
}
