using System.Drawing;
using Elvora.FoundationClasses.Diesel;

namespace Imaging
{
    /// <summary>
    /// Loads the program's images by name. The art is not here: every image
    /// is a blank placeholder of the size asked for.
    /// </summary>
    public static class ResourceLoader
    {
        public static Image CreateImage(int size, string key)
        {
            return new Bitmap(size, size);
        }

        /// <summary>The image of the list named by the engine's expression, at the index; blank here.</summary>
        public static Image LoadImageByIndex(DieselEngine engine, int size, string list, string[] arguments, string index)
        {
            return CreateImage(size, list);
        }
    }
}
