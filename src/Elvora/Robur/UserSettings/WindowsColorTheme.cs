/*
 * Color theme choice: follow the system, black or blue, numbered 0 to 2.
 */
namespace Elvora.Robur.UserSettings
{
    [DoNotObfuscate]
    internal enum WindowsColorTheme
    {
        System = 0,
        Black = 1,
        Blue = 2,
    }
}
