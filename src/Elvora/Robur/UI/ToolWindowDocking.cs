/*
 * Tool window placement: none, or docked left, right or bottom, numbered 0 to 3.
 */
namespace Elvora.Robur.UI
{
    public enum ToolWindowDocking
    {
        None = 0,
        Left = 1,
        Right = 2,
        Bottom = 3,
    }
}
