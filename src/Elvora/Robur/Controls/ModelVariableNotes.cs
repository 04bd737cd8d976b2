using System.Collections.Generic;

namespace Elvora.Robur.Controls
{
    /// <summary>What the program knows of model variables.</summary>
    internal static class ModelVariableNotes
    {
        /// <summary>The text each stamp field takes when it is left empty, by its placeholder; the program sets none.</summary>
        public static IDictionary<string, string> GetStampOptions()
        {
            return new Dictionary<string, string>();
        }
    }
}
