using Elvora.FoundationClasses.Diesel;
using Elvora.Robur.UI;

namespace CommonWindows
{
    /// <summary>A tool window of the main window: shown or not, and the side it is docked to.</summary>
    internal interface ICommonWindow
    {
        string Title { get; }

        bool IsVisible { get; set; }

        ToolWindowDocking DockingFrame { get; set; }

        void Activate(DieselEngine engine);
    }
}
