using System;

namespace Elvora.FoundationClasses.Diagnostics
{
    /// <summary>One log record: its task, text, state and the exception behind it, if any.</summary>
    public class TaskRecord
    {
        private readonly string message;

        public TaskRecord(ILoggerListener origin, TaskIdentity task, string message, TaskState state, Exception exception, object data)
        {
            Origin = origin;
            Task = task;
            this.message = message;
            State = state;
            Exception = exception;
            Data = data;
        }

        /// <summary>The listener the record was written for, if it was written for one alone.</summary>
        public ILoggerListener Origin { get; private set; }

        public TaskIdentity Task { get; private set; }

        public string Message
        {
            get { return message ?? string.Empty; }
        }

        public TaskState State { get; private set; }

        public Exception Exception { get; private set; }

        public object Data { get; private set; }
    }
}
