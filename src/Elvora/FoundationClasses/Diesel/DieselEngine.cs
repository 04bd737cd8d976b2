namespace Elvora.FoundationClasses.Diesel
{
    /// <summary>The engine that evaluates Diesel expressions for a window.</summary>
    public class DieselEngine
    {
    }
}
