using System.Linq;

namespace Elvora.Robur.Controls.Model
{
    public static class FileNameValidator
    {
        private const string BadCharacters = "\\/?:*\"<>|";

        /// <summary>The characters of the name that a file name can't hold, each once; empty when none.</summary>
        public static string GetBadCharacters(string name)
        {
            return new string(name.Where(c => c < ' ' || BadCharacters.IndexOf(c) >= 0).Distinct().ToArray());
        }
    }
}
