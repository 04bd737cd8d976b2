namespace Elvora.Robur.Environment
{
    /// <summary>The running application and its drawing resources, as the program's parts reach them.</summary>
    public static class Environment
    {
        private static readonly GraphManager graphManager = new GraphManager();

        public static RoburApplication App { get; set; }

        public static GraphManager GraphManager
        {
            get { return graphManager; }
        }
    }
}
