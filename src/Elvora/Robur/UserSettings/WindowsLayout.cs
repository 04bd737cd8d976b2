/*
 * Window arrangement choice: tabbed (0) or multiple (1) windows.
 */
namespace Elvora.Robur.UserSettings
{
    [DoNotObfuscate]
    internal enum WindowsLayout
    {
        Tabbed = 0,
        Multiple = 1,
    }
}
