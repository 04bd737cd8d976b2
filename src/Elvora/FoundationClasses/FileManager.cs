namespace Elvora.FoundationClasses
{
    /// <summary>How the program reaches project files: the access it asks for and the project folder's place.</summary>
    public static class FileManager
    {
        /// <summary>The access asked for: to look only, or to change.</summary>
        public enum AccessIntent
        {
            ReadOnly,
            ReadWrite
        }

        public const AccessIntent ReadOnly = AccessIntent.ReadOnly;

        /// <summary>From a project's folder, the folder that holds the projects beside it.</summary>
        public const string ProjectDir = "..";
    }
}
