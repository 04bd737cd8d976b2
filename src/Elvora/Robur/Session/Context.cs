namespace Elvora.Robur.Session
{
    /// <summary>State of the running session.</summary>
    public static class Context
    {
        /// <summary>The name of the renderer that draws pictures; null until one is chosen.</summary>
        public static string picturerenderer;
    }
}
