/*
 * Gives the open project its own LoggerChannel, separate from the application's, and exposes only
 * the console-listener lookup by index.
 */
namespace Elvora.FoundationClasses.Diagnostics
{
    /// <summary>The open project's log.</summary>
    public static class ProjectLogger
    {
        private static readonly LoggerChannel channel = new LoggerChannel();

        public static ILoggerListener ConsoleListener(int index)
        {
            return channel.GetConsoleListener(index);
        }
    }
}
