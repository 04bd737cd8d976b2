namespace ToolDescriptors
{
    /// <summary>Describes a tool that a plugin offers on a toolbar: its title and the command line it runs.</summary>
    internal class ToolDescriptor
    {
        public ToolDescriptor(string title, string command)
        {
            Title = title;
            Command = command;
        }

        public string Title { get; private set; }

        public string Command { get; private set; }
    }
}
