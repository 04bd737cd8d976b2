/*
 * Fans records out to listeners. Write copies the added listeners under a lock, passes them the
 * records, and then passes the same records to the built-in console listeners, which print
 * non-empty messages to standard error.
 */
using System;
using System.Collections.Generic;

namespace Elvora.FoundationClasses.Diagnostics
{
    /// <summary>
    /// Hands each record written to a logger on to its listeners. Console listeners are counted
    /// from -1, the process's standard error stream.
    /// </summary>
    internal class LoggerChannel
    {
        private readonly List<ILoggerListener> listeners = new List<ILoggerListener>();
        /// <summary>
        /// Holds only the standard error listener, and nothing in this class adds to it.
        /// </summary>
        private readonly List<ILoggerListener> consoles = new List<ILoggerListener> { new ConsoleListener() };

        public void AddListener(ILoggerListener listener)
        {
            lock (listeners)
                listeners.Add(listener);
        }

        public ILoggerListener GetConsoleListener(int index)
        {
            // The index is shifted by one, so -1 reads consoles[0], while 0 or any other index
            // falls outside the one-entry list and returns null instead of throwing.
            return index + 1 >= 0 && index + 1 < consoles.Count ? consoles[index + 1] : null;
        }

        public void Write(TaskRecord[] records)
        {
            ILoggerListener[] all;
            // Listeners are called on the copy, outside the lock. AddListener from another thread
            // isn't held up while they run, and a listener added mid-call first receives the next
            // Write.
            lock (listeners)
                all = listeners.ToArray();
            foreach (ILoggerListener listener in all)
                listener.Write(records);
            foreach (ILoggerListener console in consoles)
                console.Write(records);
        }

        private class ConsoleListener : ILoggerListener
        {
            public void Write(TaskRecord[] records)
            {
                foreach (TaskRecord record in records)
                {
                    // Records with an empty message are skipped. A null Task drops the task
                    // prefix, so the line has the form "State: Message".
                    if (record.Message.Length > 0)
                        Console.Error.WriteLine("{0}: {1}{2}", record.State, record.Task != null ? record.Task + ": " : string.Empty, record.Message);
                }
            }

            public void Clear(TaskIdentity task)
            {
            }

            public void Reset()
            {
            }
        }
    }
}
