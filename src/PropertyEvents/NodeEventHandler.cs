namespace PropertyEvents
{
    /// <summary>Handles an event of one node of a tree.</summary>
    internal delegate void NodeEventHandler(object sender, PropertyNodeEventArgs e);
}
