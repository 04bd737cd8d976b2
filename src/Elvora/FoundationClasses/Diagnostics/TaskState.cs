namespace Elvora.FoundationClasses.Diagnostics
{
    /// <summary>The state of a log record, most severe first.</summary>
    public enum TaskState
    {
        Error,
        Warning,
        Message
    }
}
