/*
 * Routes the application's records through one static LoggerChannel, so all callers add listeners
 * to and write through the same instance.
 */
namespace Elvora.FoundationClasses.Diagnostics
{
    /// <summary>The application's log.</summary>
    public static class ApplicationLogger
    {
        private static readonly LoggerChannel channel = new LoggerChannel();

        public static void AddListener(ILoggerListener listener)
        {
            channel.AddListener(listener);
        }

        /// <summary>
        /// Index -1 gives the standard error listener; any other index returns null.
        /// </summary>
        public static ILoggerListener ConsoleListener(int index)
        {
            return channel.GetConsoleListener(index);
        }

        public static void Write(params TaskRecord[] records)
        {
            channel.Write(records);
        }
    }
}
