using Elvora.ApplicationPlatform;

namespace Elvora.ApplicationEnvironment.UI.Ribbon
{
    /// <summary>Runs the menu commands of the main window by their ids.</summary>
    public class RibbonCommands
    {
        public void Execute(string id)
        {
            PlatformApp.Instance.MenuBar().GetCommand(int.Parse(id)).Execute();
        }
    }
}
