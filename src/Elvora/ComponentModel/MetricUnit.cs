namespace Elvora.ComponentModel
{
    /// <summary>The unit a control shows its values in.</summary>
    public enum MetricUnit
    {
        None
    }
}
