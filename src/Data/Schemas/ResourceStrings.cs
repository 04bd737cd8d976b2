namespace Data.Schemas
{
    /// <summary>The names of the images the schema commands are drawn with.</summary>
    internal static class ResourceStrings
    {
        public const string CommandsToolbar = "CommandsToolbar";
    }
}
