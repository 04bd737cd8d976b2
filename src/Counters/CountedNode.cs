namespace Counters
{
    /// <summary>A node that holds a counted list of items: the base of the record lists.</summary>
    internal class CountedNode
    {
    }
}
