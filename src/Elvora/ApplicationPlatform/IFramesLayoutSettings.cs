namespace Elvora.ApplicationPlatform
{
    /// <summary>The kept layout of the main window's frames: its tool windows and docking areas.</summary>
    internal interface IFramesLayoutSettings
    {
    }
}
