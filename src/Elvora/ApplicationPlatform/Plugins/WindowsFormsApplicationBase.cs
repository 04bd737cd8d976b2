using System.Collections.Generic;

namespace Elvora.ApplicationPlatform.Plugins
{
    /// <summary>A running application that takes the commands a template brings; each registers itself.</summary>
    public abstract class WindowsFormsApplicationBase
    {
        private static readonly List<WindowsFormsApplicationBase> instances = new List<WindowsFormsApplicationBase>();

        protected WindowsFormsApplicationBase()
        {
            instances.Add(this);
        }

        public static IEnumerable<WindowsFormsApplicationBase> Instances
        {
            get { return instances; }
        }

        public abstract void InitializeCommands(IList<string> commands);
    }
}
