using System.Collections.ObjectModel;

namespace Elvora.FoundationClasses.Collections
{
    /// <summary>Objects of a drawing gathered to be handed on together.</summary>
    public class EntityCollection : Collection<object>
    {
    }
}
