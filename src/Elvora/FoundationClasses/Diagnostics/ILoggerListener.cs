namespace Elvora.FoundationClasses.Diagnostics
{
    /// <summary>Receives the records a logger writes.</summary>
    public interface ILoggerListener
    {
        void Write(TaskRecord[] records);

        /// <summary>Drops the records of the task.</summary>
        void Clear(TaskIdentity task);

        /// <summary>Forgets what was attached to the listener.</summary>
        void Reset();
    }
}
