namespace Elvora.ApplicationPlatform
{
    /// <summary>The texts of the user interface.</summary>
    public static class Library
    {
        /// <summary>The text shown for a string of the environment's texts (TtkStrings), which are the shown texts themselves.</summary>
        public static string String(string text)
        {
            return text;
        }
    }
}
