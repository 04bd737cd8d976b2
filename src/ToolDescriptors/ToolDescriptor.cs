namespace ToolDescriptors
{
    /// <summary>Describes a tool that a plugin offers on a toolbar.</summary>
    internal class ToolDescriptor
    {
    }
}
